/*
 * A list cell for coupon header rows that drops its top margin and shrinks its height by that
 * margin when bound to the first header item. Otherwise it restores the height and margin captured
 * at construction. Its tap command comes from the current coupons view model.
 */
using Xamarin.Forms.Xaml;
using Bill.Core;

namespace Bill.UI.Coupons.Cells
{
    public partial class CouponItemHeaderCell : Xamarin.Forms.ViewCell
    {
        public CommandAsync<bool> TapCommand => CouponsViewModel.Current.ChangeHeaderCommand;

        readonly double _initialHeight;
        readonly double _initialTopMargin;

        public CouponItemHeaderCell()
        {
            InitializeComponent();

            // Read after InitializeComponent so the values set in XAML are the ones kept for
            // restoring.
            _initialHeight = Height;
            _initialTopMargin = RootLayout.Margin.Top;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is CouponHeaderItem item && item.IsFirstHeaderItem)
            {
                // Subtracts the top margin before the next line sets it to zero.
                Height -= RootLayout.Margin.Top;

                RootLayout.Margin = new Xamarin.Forms.Thickness(RootLayout.Margin.Left, 0, RootLayout.Margin.Right, RootLayout.Margin.Bottom);
            }
            else
            {
                Height = _initialHeight;

                RootLayout.Margin = new Xamarin.Forms.Thickness(RootLayout.Margin.Left, _initialTopMargin, RootLayout.Margin.Right, RootLayout.Margin.Bottom);
            }
        }
    }
}
