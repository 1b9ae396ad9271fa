/*
 * Declares a bindable CanAdd flag on the coupon cell, false by default.
 */
using Bill.Models.Coupons;
using Xamarin.Forms;

namespace Bill.UI.Coupons.Cells
{
    public partial class CouponCell : ViewCell
    {
        public static readonly BindableProperty CanAddProperty = BindableProperty.Create(nameof(CanAdd), typeof(bool), typeof(CouponCell), false);
    }
}
