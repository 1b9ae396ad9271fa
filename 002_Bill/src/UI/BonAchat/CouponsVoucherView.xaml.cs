/*
 * Shows a coupon carousel as tab content. When the view is too short to fit the carousel plus its
 * indicator, it switches the carousel to an external indicator view, pins the carousel to the top
 * and clears its margins.
 */
using Bill.UI.Coupons;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls;
using Bill.UI.Coupons.Styles;
using Bill.Controls.Containers;

namespace Bill.UI.BonAchat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponsVoucherView : TabContentView
    {
        /// <summary>
        /// Vertical space the indicator needs below the carousel.
        /// </summary>
        const int minimalHeightForIndicator = 38;
        public CouponsVoucherView()
        {
            this.InitializeComponent();
        }
        public override void OnAppearing()
        {
            base.OnAppearing();
            // For example, a HeightRequest of 300 needs at least 338; a Height of 320 takes this
            // branch.
            if (this.Height < this.CouponCarouselViewControlExtended.HeightRequest + minimalHeightForIndicator)
            {
                this.CouponIndicatorView.IsVisible = true;
                this.CouponCarouselViewControlExtended.VerticalOptions = LayoutOptions.Start;
                this.CouponCarouselViewControlExtended.Margin = new Thickness(0);
                // The carousel then drives the separate indicator view instead of its own
                // indicator.
                this.CouponCarouselViewControlExtended.CustomIndicator = this.CouponIndicatorView;
                this.CouponCarouselViewControlExtended.IndicatorsMargin = new Thickness(0);
            }
        }
    }
}
