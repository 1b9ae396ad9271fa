/*
 * Builds the voucher list for a page once the base class has loaded its data. Current vouchers
 * come first, followed by inaccessible ones ordered by activation end date, and the first entry is
 * flagged. The list and an empty flag are exposed through data-bound properties. Tapping an item
 * pushes a detail view model keyed by the coupon id, and the page is usable only while the voucher
 * service is not in maintenance.
 */
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Bill.Models.BonAchat;
using Xamarin.Forms;

namespace Bill.UI.BonAchat
{
    /// <summary>  
    /// ViewModel de la page affichant tous les bons d'achat (coupons vouchers) de l'utilisateur
    /// </summary>
    public class AllCouponsVoucherViewModel : CouponsVoucherViewModelBase
    {
        #region Properties
        public Command<Voucher> GoToCouponsVoucherDetailsCommand { get; private set; }

        private bool _noCoupons;
        public bool NoCoupons
        {
            get => _noCoupons;
            set => SetDataBoundProperty(ref _noCoupons, value);
        }

        private ObservableCollection<Voucher> _allCouponsVoucher;
        public ObservableCollection<Voucher> AllCouponsVoucher
        {
            get => _allCouponsVoucher;
            set => SetDataBoundProperty(ref _allCouponsVoucher, value);
        }
        #endregion

        #region Constructors
        public AllCouponsVoucherViewModel()
        {
            GoToCouponsVoucherDetailsCommand = new Command<Voucher>(GoToCouponsVoucherDetails);
        }
        #endregion

        #region Events

        /// <summary>
        /// Appelé quand l'utilisateur clique sur un coupon. Redirige sur le détail du bon d'achat.
        /// </summary>
        private void GoToCouponsVoucherDetails(object couponVoucherObject)
        {
            // The command parameter is cast back to Voucher so its CouponId can be handed to the
            // detail view model under CouponVoucherIdKey.
            var couponVoucher = (Voucher)couponVoucherObject;
            var couponsVoucherViewModel = new CouponsVoucherViewModel();
            couponsVoucherViewModel.AddParameter(CouponVoucherIdKey, couponVoucher.CouponId);
            NavigationService.PushViewFromTabControl(couponsVoucherViewModel);
        }
        #endregion

        #region Services

        /// <summary>
        /// Chargement de la liste des coupons
        /// </summary>
        protected override async Task<bool> LoadAsync(bool forceServerData)
        {
            await base.LoadAsync(forceServerData);

            // A null CouponsVoucher after the base load is reported as a failed load, and the
            // bound list and NoCoupons keep their previous values.
            if (CouponsVoucher == null)
            {
                return false;
            }

            // Vouchers that are no longer accessible are taken here, earliest activation end date
            // first, and they get their labels before being appended.
            var coupondsVoucherExpired = AllcouponsVoucher
                                        .Where(c => c.VoucherIsAccessible == false)
                                        .OrderBy(c => c.ActivationEndDate)
                                        .ToList();

            ComputeLabels(coupondsVoucherExpired, VoucherInfo);

            // Copying into a new list leaves CouponsVoucher unchanged; for example, 3 current and
            // 2 expired vouchers give 5 items with the 3 current ones first.
            var allVouchers = new System.Collections.Generic.List<Voucher>(CouponsVoucher);
            allVouchers.AddRange(coupondsVoucherExpired);

            if (allVouchers.Any())
            {
                // The head of the combined list is marked, which is a current voucher when one
                // exists and otherwise the earliest-ending expired one.
                allVouchers.First().IsFirstItem = true;
            }

            AllCouponsVoucher = new ObservableCollection<Voucher>(allVouchers);
            // NoCoupons is true only when both sources were empty.
            NoCoupons = !allVouchers.Any();

            return true;
        }
        #endregion

        #region Override

        /// <summary>
        /// Indique si le service bon d'achat est récupérable, sinon il se situe en maintenance
        /// </summary>
        public override bool CanAccessToService()
        {
            return !Bill.Business.Models.Services.ServiceDescriptor.LISTE_VOUCHER.IsInMaintenance();
        }
        #endregion
    }
}
