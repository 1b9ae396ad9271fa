/*
 * Popup page that recomputes its content height from the number of Carburants in its bound view
 * model each time the binding context changes.
 */
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Home.HomeCarburant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.Views.Home.HomeCarburant
{
    public partial class CarburantSelectPopinView : PopupPageBase
    {
        /// <summary>
        /// Pixel-free layout units: height per line, extra spacing per pair of lines, and a fixed
        /// base height.
        /// </summary>
        const int CarburantLineHeight = 35, SpacingLineHeight = 8, DefaultHeight = 217;
        public CarburantSelectPopinView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Assumes the context is a CarburantSelectPopinViewModel whose Carburants is set.
            var viewModel = (CarburantSelectPopinViewModel)BindingContext;
            // Integer division counts whole pairs, so 3 items give 105 + 8 + 217 = 330 and 4 items
            // give 140 + 16 + 217 = 373.
            ContentHeightRequest = viewModel.Carburants.Count * CarburantLineHeight +
                                   (viewModel.Carburants.Count / 2 * SpacingLineHeight) +
                                   DefaultHeight;
        }
    }
}
