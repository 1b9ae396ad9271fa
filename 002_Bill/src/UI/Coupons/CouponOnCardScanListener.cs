using System.Linq;
using Bill.Business.Resources;
using Bill.Business.Utils.Helpers;
using Bill.Models.Coupons;
using Bill.ViewModels.Scan;

namespace Bill.UI.Coupons
{
    /// <summary>
    /// "Check" of a coupon on the card: the product scanned (or typed) is one the coupon covers, or not.
    /// </summary>
    public class CouponOnCardScanListener : IScanListener
    {
        private readonly Coupon _coupon;

        public CouponOnCardScanListener(Coupon coupon)
        {
            _coupon = coupon;
        }

        public void GotScanResult(ScanResult result)
        {
            var code = result?.BarcodeValue?.Trim();
            var covered = !string.IsNullOrEmpty(code)
                && (code == _coupon.EanToShow || (_coupon.Eans?.Contains(code) ?? false));

            if (covered)
                MessageHelper.DisplayInformation(TextResources.Coupon_Detail_Verifier, TextResources.Coupon_Scan_DescriptionPopUp);
            else
                MessageHelper.DisplayError(TextResources.Coupon_Detail_Verifier, TextResources.Coupon_Scan_ErreurPopUp);
        }
    }
}
