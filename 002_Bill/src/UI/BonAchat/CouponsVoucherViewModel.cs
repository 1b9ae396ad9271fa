/*
 * Backs the voucher detail screen that shows one voucher at a time: it builds a title that
 * includes the position of the selected voucher, and it preselects the voucher whose id came in as
 * a navigation parameter. Loading is done by the base class, after which this class hooks its own
 * property changes so that a new selection refreshes the title. Screen brightness is forced to
 * full while the page is visible and set back to normal when it goes away.
 */
namespace Bill.UI.BonAchat
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Bill.Business.Resources;
    using Bill.Services;
    using Bill.Utils.Helpers;
    using Xamarin.Forms;

    public class CouponsVoucherViewModel : CouponsVoucherViewModelBase
    {
        public string Title
        {
            get
            {
                try
                {
                    // With CouponSelectedIndex 0 and three vouchers, this gives the title followed
                    // by "(1/3)".
                    return string.Format("{0} ({1}/{2})", TextResources.Compte_DetailBonAchat_TitreVue, this.CouponSelectedIndex + 1, this.CouponsVoucher.Count);
                }
                catch (Exception)
                {
                    // A null CouponsVoucher makes Count throw, so the plain title is shown until
                    // the list is loaded.
                    return TextResources.Compte_DetailBonAchat_TitreVue;
                }
            }
        }

        protected override async Task<bool> LoadAsync(bool forceServerData)
        {
            await base.LoadAsync(forceServerData);
            // The handler is attached only after the base load has finished, so later changes to
            // CouponSelectedIndex raise a change for Title.
            this.PropertyChanged += this.CouponsVoucherViewModel_PropertyChanged;
            // When no voucher matches CurrentCouponId, which includes the case of a missing id,
            // the selected index and the title stay as they were.
            var coupon = this.CouponsVoucher.FirstOrDefault(c => c.CouponId == this.CurrentCouponId);
            if (coupon != null)
            {
                this.CouponSelectedIndex = this.CouponsVoucher.IndexOf(coupon);
                OnPropertyChanged("Title");
            }


            return true;
        }

        private void CouponsVoucherViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.CouponSelectedIndex))
            {
                OnPropertyChanged("Title");
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Pairs with ForceBrightnessNormal in OnDisappearing.
            DependencyService.Get<Business.Services.Abstract.IBrightnessManagement>().ForceBrightnessFull();
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            DependencyService.Get<Business.Services.Abstract.IBrightnessManagement>().ForceBrightnessNormal();
        }

        public override bool CanAccessToService()
        {
            // Access is refused only while the voucher list service is in maintenance.
            return !Bill.Business.Models.Services.ServiceDescriptor.LISTE_VOUCHER.IsInMaintenance();
        }
    }
}
