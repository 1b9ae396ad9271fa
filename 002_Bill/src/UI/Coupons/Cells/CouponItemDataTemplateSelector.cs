/*
 * Picks each list item's cell template: header items get the header cell, all others the coupon
 * cell, with each template built once.
 */
using Xamarin.Forms;

namespace Bill.UI.Coupons.Cells
{
    public class CouponItemDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _couponItemHeaderTemplate;
        /// <summary>
        /// Built on first use and cached, so all header rows share one template.
        /// </summary>
        private DataTemplate CouponItemHeaderTemplate => _couponItemHeaderTemplate ?? (_couponItemHeaderTemplate = new DataTemplate(typeof(CouponItemHeaderCell)));
        private DataTemplate _couponTemplate;
        private DataTemplate CouponTemplate => _couponTemplate ?? (_couponTemplate = new DataTemplate(typeof(CouponCell)));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            switch (item)
            {
                case CouponHeaderItem _:
                    return CouponItemHeaderTemplate;
                case CouponItem _:
                    return CouponTemplate;
                // Unmatched items, including null, fall back to the coupon cell.
                default:
                    return CouponTemplate;
            }
        }
    }
}
