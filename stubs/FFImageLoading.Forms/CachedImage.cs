// Stand-in for FFImageLoading.Forms.CachedImage of the FFImageLoading.Forms package: an Image whose
// web source is fetched through ImageService (cached, retried); IsLoading is true while it is fetched,
// and a failed fetch shows ErrorPlaceholder in place of the source (LoadingPlaceholder while loading).
using System;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>
        /// FadeAnimationEnabled and the downsample properties below are stored but never read in
        /// this stub, so no image fades in or is downsampled, unlike FFImageLoading, which applies
        /// them when it loads an image.
        /// </summary>
        public static readonly BindableProperty FadeAnimationEnabledProperty = BindableProperty.Create(nameof(FadeAnimationEnabled), typeof(bool?), typeof(CachedImage), null);
        public static readonly BindableProperty ErrorPlaceholderProperty = BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty RetryCountProperty = BindableProperty.Create(nameof(RetryCount), typeof(int), typeof(CachedImage), 3);
        public static readonly BindableProperty CacheTypeProperty = BindableProperty.Create(nameof(CacheType), typeof(CacheType?), typeof(CachedImage), null);
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty DownsampleHeightProperty = BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty DownsampleWidthProperty = BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);

        /// <summary>
        /// The delay between retries is fixed in this stub, whereas the library's CachedImage takes
        /// it from its own RetryDelay property.
        /// </summary>
        static readonly TimeSpan RetryDelay = TimeSpan.FromMilliseconds(250);

        int _loadVersion;

        public bool? FadeAnimationEnabled
        {
            get => (bool?)GetValue(FadeAnimationEnabledProperty);
            set => SetValue(FadeAnimationEnabledProperty, value);
        }

        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        public int RetryCount
        {
            get => (int)GetValue(RetryCountProperty);
            set => SetValue(RetryCountProperty, value);
        }

        public CacheType? CacheType
        {
            get => (CacheType?)GetValue(CacheTypeProperty);
            set => SetValue(CacheTypeProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        public double DownsampleHeight
        {
            get => (double)GetValue(DownsampleHeightProperty);
            set => SetValue(DownsampleHeightProperty, value);
        }

        public double DownsampleWidth
        {
            get => (double)GetValue(DownsampleWidthProperty);
            set => SetValue(DownsampleWidthProperty, value);
        }

        /// <summary>What is shown now: the loading placeholder while the source is fetched, the error
        /// placeholder when fetching failed, else the source.</summary>
        public ImageSource DisplayedSource { get; private set; }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == SourceProperty.PropertyName)
                LoadAsync(Source);
        }

        async void LoadAsync(ImageSource source)
        {
            var version = ++_loadVersion;

            // Only URI sources go through ImageService in this stub, and any other source is shown
            // at once; the library loads file, stream and other sources through ImageService too.
            if (!(source is UriImageSource uriSource) || uriSource.Uri == null)
            {
                SetDisplayed(source);
                return;
            }

            ((IImageController)this).SetIsLoading(true);
            SetDisplayed(LoadingPlaceholder);
            byte[] data = null;
            try
            {
                data = await ImageService.Instance.LoadAsync(uriSource.Uri, CacheType ?? Cache.CacheType.All, RetryCount, RetryDelay);
            }
            catch (Exception)
            {
                // The download failed after its retries: the error placeholder stands in.
            }

            if (version != _loadVersion)
                return;

            SetDisplayed(data != null ? source : ErrorPlaceholder);
            ((IImageController)this).SetIsLoading(false);
        }

        void SetDisplayed(ImageSource source)
        {
            DisplayedSource = source;
            OnPropertyChanged(nameof(DisplayedSource));
        }
    }
}
