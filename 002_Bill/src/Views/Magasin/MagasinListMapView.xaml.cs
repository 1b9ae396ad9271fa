/*
 * Shows stores on a map with a detail panel that slides up when the view model selects a pin and
 * slides down when the map is tapped. The page watches the view model's SelectedPinMagasin to show
 * the panel, while a map click hides it and clears the selection. Map input is blocked during each
 * 500 ms animation.
 */
using Bill.Business.Utils.Extensions;
using Bill.Controls.Navigation;
using Bill.ViewModels.Magasin;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinListMapView : ContentPageBase
    {
        private MagasinListMapViewModel ViewModel
        {
            get
            {
                return (MagasinListMapViewModel)BindingContext;
            }
        }

        public MagasinListMapView()
        {
            InitializeComponent();
            MagasinsMap.MapClicked += MagasinsMap_MapClicked;
            MagasinsMap.UiSettings.RotateGesturesEnabled = false;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Removing before adding keeps a single subscription when the same view model is bound
            // again.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.SelectedPinMagasin))
            {
                // A TranslationY of zero means the panel is already shown, so it only animates in
                // from off screen.
                if (ViewModel.SelectedPinMagasin != null && MagasinFrame.TranslationY != 0)
                    ShowFrameAsync().FireAndForget();
            }
        }

        private void MagasinsMap_MapClicked(object sender, MapClickedEventArgs e)
        {
            HideFrameAsync().FireAndForget();
        }

        private async Task ShowFrameAsync()
        {
            MagasinsMap.InputTransparent = true;
            MagasinFrame.IsVisible = true;
            await MagasinFrame.TranslateTo(0, 0, 500, Easing.CubicInOut);
            MagasinsMap.InputTransparent = false;
        }

        private async Task HideFrameAsync()
        {
            MagasinsMap.InputTransparent = true;
            // Moving down by its own height pushes the panel out of view.
            await MagasinFrame.TranslateTo(0, MagasinFrame.Height, 500, Easing.CubicInOut);
            // The handler ignores a null selection, so clearing it here does not show the panel
            // again.
            ViewModel.SelectedPinMagasin = null;
            MagasinFrame.IsVisible = false;
            MagasinsMap.InputTransparent = false;
        }
    }
}
