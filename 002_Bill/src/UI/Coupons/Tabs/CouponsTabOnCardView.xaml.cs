/*
 * Scrolls the coupon list to a requested header when its bound CouponsViewModel asks for one on
 * the card, and lets callers shift the empty-state image.
 */
using Xamarin.Forms;

namespace Bill.UI.Coupons.Tabs
{
public partial class CouponsTabOnCardView : global::Xamarin.Forms.Grid {
    public CouponsTabOnCardView()
    {
            InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        var viewModel = BindingContext as CouponsViewModel;

        if (viewModel == null)
            return;

        // Removing first keeps a rebinding of the same view model from attaching the handler
        // twice.
        viewModel.OnMoveToHeaderAsked -= OnMoveToHeaderAsked;
        viewModel.OnMoveToHeaderAsked += OnMoveToHeaderAsked;
    }

    private void OnMoveToHeaderAsked(object sender, OnMoveToHeaderEventArgs e)
    {
        if (e.OnCard == false)
            return;

        // Routed through the UI-thread helper, the scroll puts the header at the top of the list.
        Business.Utils.Helpers.ThreadHelper.InvokeOnUIThread(() => ListCoupons.ScrollTo(e.CouponHeaderItem, ScrollToPosition.Start, animated: true), false);
    }

    public void TranslateEmptyModeImage(double targetHeight)
    {
        EmptyModeImage.TranslationY = targetHeight;
    }
}
}
