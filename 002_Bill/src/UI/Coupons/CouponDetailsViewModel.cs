/*
 * Shows one coupon and the actions on it. When the page appears, LoadAsync reads the "id"
 * parameter, gets the coupons data from CouponsManager and picks the coupon with that CouponId.
 * IsLoaded tells whether one was found. The Coupon setter also raises CurrentCouponIsOnCard and
 * CanAdd, so every control bound to them follows each load. Adding to the card needs a coupon that
 * is not yet on the card, an account and a network connection. On success the view model re-raises
 * those two properties, sends DataOnBonHasChangedFromModal and shows a confirmation. Checking
 * opens the scan modal with a CouponOnCardScanListener over the current coupon.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Messages.Msg;
using Bill.Models.Coupons;
using Bill.UI.Scan;
using Bill.Utils.Helpers;
using Bill.ViewModels.Scan;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Coupons
{
    /// <summary>
    /// Detail of one coupon (CouponDetailsView), opened from the coupons list with the parameters "id" (the coupon)
    /// and "FromListeMemo" (opened from the shopping list, whose "see my list" only closes the detail). The coupon is
    /// read from the coupons kept by CouponsManager; adding it to the card tells the list by DataOnBonHasChangedFromModal.
    /// </summary>
    public class CouponDetailsViewModel : PageViewModelBase
    {
        private Coupon _coupon;
        /// <summary>
        /// The whole coupons data the coupon was picked from, kept because AddCouponIntoCard takes
        /// it along with the coupon.
        /// </summary>
        private CouponsInfo _couponsInfo;

        public CouponDetailsViewModel() : base(StatisticsInfo.Modules.Vouchers)
        {
        }

        public Coupon Coupon
        {
            get => _coupon;
            private set
            {
                this.SetDataBoundProperty(ref _coupon, value);
                // Both derived properties read Coupon, so they are raised here; without this,
                // bound buttons would keep the previous coupon's state.
                OnPropertyChanged(nameof(CurrentCouponIsOnCard));
                OnPropertyChanged(nameof(CanAdd));
            }
        }

        public bool CurrentCouponIsOnCard => Coupon?.IsCouponOnCard ?? false;

        /// <summary>
        /// All four conditions must hold: a coupon already on the card, no account or no network
        /// each give false, and AddToCardAsync then returns at once.
        /// </summary>
        public bool CanAdd => Coupon != null && !Coupon.IsCouponOnCard && HasAccount && IsNetworkConnected;

        /// <summary>
        /// Each read builds a new Command; the lambdas read Coupon when run, not when built.
        /// </summary>
        public Command AddToCardCommand => new Command(async () => await AddToCardAsync());

        public Command AddCouponToMemoCommand => new Command(async () => await CouponsManager.AddCouponToMemo(Coupon));

        public Command CheckCouponCommand => new Command(async () => await CheckCouponAsync());

        public Command ShowMultipleEanListCommand => new Command(async () =>
            await ContextActionsHelper.RequestChoice(TextResources.Coupon_Detail_AfficherMultipleEan, Coupon.Eans.ToArray()));

        public Command GoToMemoCommand => new Command(GoToMemo);

        public override void OnAppearing()
        {
            base.OnAppearing();
            LoadAsync().FireAndForget();
        }

        private async Task LoadAsync()
        {
            // A missing "id" parameter leaves id null, and the lookup below runs with null.
            var id = Parameters.FirstOrDefault(parameter => parameter.Key == "id")?.Value;
            _couponsInfo = await CouponsManager.GetCouponData(false, ViewModelCancellationToken);
            // No data, no coupon list or no matching id all leave Coupon null, so IsLoaded is
            // false.
            Coupon = _couponsInfo?.CouponData?.FirstOrDefault(coupon => coupon.CouponId == id);
            IsLoaded = Coupon != null;
        }

        private async Task AddToCardAsync()
        {
            // The command can run whatever the button's state, so CanAdd is checked again here.
            if (!CanAdd)
                return;

            if (await CouponsManager.AddCouponIntoCard(_couponsInfo, Coupon))
            {
                // The Coupon instance stays the same, so its setter does not run; the two
                // properties are raised by hand so that bound views read IsCouponOnCard again.
                OnPropertyChanged(nameof(CurrentCouponIsOnCard));
                OnPropertyChanged(nameof(CanAdd));
                Messenger.Default.Send(new DataOnBonHasChangedFromModal());
                MessageHelper.DisplayInformation(TextResources.Coupon_Detail_AjoutSucces, string.Empty);
            }
        }

        private async Task CheckCouponAsync()
        {
            // Camera access is asked before the modal opens, and the answer goes to CanScan: the
            // modal opens even when access is refused, with manual input on.
            var canScan = await ScanView.CanAccessToScan();
            NavigationService.PushModal(new PageModalScanViewModel(new CouponOnCardScanListener(Coupon), new List<string> { "EAN_13" },
                true, true, true)
            {
                SaisieManuelle = true,
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                CanScan = canScan
            }, false);
        }

        private void GoToMemo()
        {
            var fromListeMemo = Parameters.FirstOrDefault(parameter => parameter.Key == "FromListeMemo")?.Value;
            NavigationService.PopModal();

            // Parameter values are compared as strings: only "True" (what true.ToString() gives)
            // keeps the user on the previous screen; any other value, or none, switches to the
            // Memo tab after the modal closes.
            if (fromListeMemo != true.ToString())
                NavigationService.SelectTab(Bill.UI.TabControl.Tabs.Memo);
        }
    }
}
