/*
 * Extends the FFImageLoading cached image for download lists with placeholders, a fade toggle, no
 * retries and an optional height that follows the allocated width. Images are set through
 * ViewCellImageSource; its changes and binding-context changes both go to LoadImageSource, which
 * clears Source, runs the base binding-context handling, then assigns the new source. A flag
 * remembers that a source was once loaded, so that later null values also clear the image.
 */
using System;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Bill.Controls.Images
{
    public class WebImage : CachedImage
    {
        internal static readonly TimeSpan DownloadTimeout = TimeSpan.FromSeconds(60);

        internal const string PlaceHolderErrorImage = "icone_no_image.jpeg"; 
        internal const string PlaceHolderLoadingImage = "placeholder";

        public static readonly BindableProperty ViewCellImageSourceProperty = BindableProperty.Create(nameof(ViewCellImageSource), typeof(ImageSource), typeof(WebImage), null, BindingMode.OneWay);

        bool _imageWithRecycling;

        public ImageSource ViewCellImageSource
        {
            get => (ImageSource)GetValue(ViewCellImageSourceProperty);
            set => SetValue(ViewCellImageSourceProperty, value);
        }

        public bool IsAnimated
        {
            // An unset nullable fade setting reads as false.
            get => FadeAnimationEnabled.GetValueOrDefault();
            set => FadeAnimationEnabled = value;
        }

        public bool HasPlaceHolderError
        {
            get => ErrorPlaceholder != null;
            set
            {
                // Only false acts, removing the placeholder; setting true restores nothing.
                if (!value)
                    ErrorPlaceholder = null;                
            }
        }
        public bool HasPlaceHolderLoading
        {
            get => LoadingPlaceholder != null;
            set
            {
                if (!value)
                    LoadingPlaceholder = null;                
            }
        }

        /// <summary>
        /// When true, the height follows the width allocated to the image, at the image's own
        /// aspect ratio (a cover as wide as its column, as tall as it needs).
        /// </summary>
        public bool HasOptimalHeightFromWidth { get; set; }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (HasOptimalHeightFromWidth && width > 0)
            {
                // Measuring with unbounded constraints gives the image's natural pixel size.
                var natural = base.OnMeasure(double.PositiveInfinity, double.PositiveInfinity).Request;
                if (natural.Width > 0 && natural.Height > 0)
                {
                    // For example, a 300-wide allocation of a 200 by 100 image gives 300 * 100 /
                    // 200 = 150.
                    var optimalHeight = width * natural.Height / natural.Width;
                    // Setting HeightRequest triggers another layout, so changes under half a unit
                    // are ignored to let it settle.
                    if (Math.Abs(optimalHeight - HeightRequest) > 0.5)
                        HeightRequest = optimalHeight;
                }
            }
        }

        public WebImage()
        {                        
            // A failed download shows the error placeholder at once.
            RetryCount = 0;            
            ErrorPlaceholder = ImageSource.FromFile(PlaceHolderErrorImage);
            LoadingPlaceholder = ImageSource.FromFile(PlaceHolderLoadingImage);            
        }

        protected override void OnBindingContextChanged()
        {            
            // The base handling is called inside LoadImageSource, at its required point.
            LoadImageSource();
        }
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ViewCellImageSourceProperty.PropertyName)
            {
                LoadImageSource();
            }
        }

        void LoadImageSource()
        {
            // Before any image has loaded, a null source leaves Source untouched.
            if (ViewCellImageSource == null && !_imageWithRecycling) // With recycling Image bind with null on View Recycling
            {
                base.OnBindingContextChanged();
                return;
            }

            Source = null;
            base.OnBindingContextChanged();
            Source = ViewCellImageSource;
            // From now on a null source clears Source, so a reused cell does not keep its previous
            // image.
            _imageWithRecycling = true;
        }
    }
}
