/*
 * Displays a prospectus as a mosaic of page views inside a scroll view and lets its view model
 * jump to a page. The view model receives a callback that scrolls to the chosen page on the UI
 * thread. The root grid is shown on appearing and hidden on disappearing.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;
using Bill.Business.Utils.Helpers;
using Bill.ViewModels.Prospectus.Catalogue;
using Xamarin.Forms;
using Bill.Controls.Navigation;
using Bill.Controls;
using Bill.Controls.Images;
using Bill.Effects;
using Bill.Business.Models.Prospectus.Catalogue;

namespace Bill.Views.Prospectus.Catalogue
{
    public partial class ProspectusReaderView : ContentPageBase
    {
        public ProspectusReaderView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is ProspectusReaderViewModel viewModel)
            {
                // Page numbers are 1-based, so page 3 maps to Mosaic child index 2, and the scroll
                // lands at that child's Y offset.
                viewModel.OnScroll = (page) =>
                {
                    var mosaic = this.FindByName<Grid>("Mosaic");
                    var view = mosaic.Children[page - 1];
                    var scroll = this.FindByName<ScrollView>("ScrollView");
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        // Scrolls without animation, keeping the horizontal offset at zero.
                        scroll.ScrollToAsync(0, view.Y, false);
                    }, false);
                };
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GridRoot.IsVisible = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GridRoot.IsVisible = false;
        }
    }
}
