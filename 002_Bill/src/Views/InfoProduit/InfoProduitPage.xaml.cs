/*
 * Shows product information and adds an audio section and image loading feedback to the page when
 * the bound view model asks for them. When the binding context becomes an InfoProduitViewModel,
 * the page stores it and listens to its property changes until the page disappears. A change of
 * HasAudioContent to true adds an InfoProduitAudioView to the content grid. Carousel images report
 * their loading state to a shared activity indicator, while thumbnails only display their image.
 */
using System.ComponentModel;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.ViewModels.InfoProduit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Models.InfoProduit;
using FFImageLoading.Forms;

namespace Bill.Views.InfoProduit
{
    /// <summary>
    /// Display all PLU information.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoProduitPage : ContentPageBase
    {
        InfoProduitViewModel _infoProduitViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any other binding context, including null, leaves the stored view model and its
            // subscription as they were.
            if (!(BindingContext is InfoProduitViewModel selectedInfoProduitViewModel))
                return;

            _infoProduitViewModel = selectedInfoProduitViewModel;
            _infoProduitViewModel.PropertyChanged += InfoProduitViewModelPropertyChanged;
        }

        void InfoProduitViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(InfoProduitViewModel.HasAudioContent))
            {
                // Only a change to true adds the audio view, and each such notification adds
                // another one; a later change to false leaves views already added in place.
                if (_infoProduitViewModel.HasAudioContent)
                {
                    var shortcuts = new InfoProduitAudioView();
                    Grid.SetRow(shortcuts, 6);
                    GridContent.Children.Add(shortcuts);
                }
            }
        }

        void HandleCarouselImagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var imageView = (WebImage)sender;

            // Every carousel image is wired to this handler, so the one indicator reflects
            // whichever image raised the latest IsLoading change.
            if (e.PropertyName == "IsLoading")
            {
                ActivityIndicatorCarousel.IsRunning = imageView.IsLoading;
                ActivityIndicatorCarousel.IsVisible = imageView.IsLoading;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Stays null when the binding context was never an InfoProduitViewModel.
            if(_infoProduitViewModel != null)
            {
                _infoProduitViewModel.PropertyChanged -= InfoProduitViewModelPropertyChanged;
            }
        }

        public InfoProduitPage()
        {
            InitializeComponent();
        }

        #region Templates

        /// <summary>
        /// Item of the product images carousel
        /// </summary>
        private DataTemplate CarouselImageTemplate => new DataTemplate(() =>
        {
            var image = new WebImage
            {
                WidthRequest = 168,
                HorizontalOptions = LayoutOptions.Center
            };
            // Carousel images bind ViewCellImageSourceProperty, while thumbnails bind
            // CachedImage.SourceProperty, both to the item's Url.
            image.SetBinding(WebImage.ViewCellImageSourceProperty, nameof(ProductImage.Url));
            image.PropertyChanged += HandleCarouselImagePropertyChanged;

            var grid = new Grid();
            grid.Children.Add(image);

            return grid;
        });

        /// <summary>
        /// Thumbnail of a product image
        /// </summary>
        private DataTemplate ThumbnailImageTemplate => new DataTemplate(() =>
        {
            var image = new WebImage
            {
                WidthRequest = 60,
                HeightRequest = 60
            };
            image.SetBinding(CachedImage.SourceProperty, nameof(ProductImage.Url));

            return image;
        });

        #endregion
    }
}
