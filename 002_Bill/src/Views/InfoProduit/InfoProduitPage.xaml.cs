using System.ComponentModel;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.ViewModels.InfoProduit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.InfoProduit
{
    public partial class InfoProduitPage : ContentPageBase
    {
        InfoProduitViewModel _infoProduitViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Binding contexts of any other type are ignored, and the field keeps whatever view
            // model it held before.
            if (!(BindingContext is InfoProduitViewModel selectedInfoProduitViewModel))
                return;

            _infoProduitViewModel = selectedInfoProduitViewModel;
            // This handler is removed again in OnDisappearing.
            _infoProduitViewModel.PropertyChanged += InfoProduitViewModelPropertyChanged;
        }

        void InfoProduitViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(InfoProduitViewModel.HasAudioContent))
            {
                // The audio view is added only when the flag becomes true; a later false leaves it
                // on the page.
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
            // The cast throws unless this handler is attached only to WebImage instances.
            var imageView = (WebImage)sender;

            if (e.PropertyName == "IsLoading")
            {
                ActivityIndicatorCarousel.IsRunning = imageView.IsLoading;
                ActivityIndicatorCarousel.IsVisible = imageView.IsLoading;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The field stays null if the binding context was never an InfoProduitViewModel.
            if(_infoProduitViewModel != null)
            {
                _infoProduitViewModel.PropertyChanged -= InfoProduitViewModelPropertyChanged;
            }
        }

        public InfoProduitPage()
        {
            InitializeComponent();
        }
    }
}
