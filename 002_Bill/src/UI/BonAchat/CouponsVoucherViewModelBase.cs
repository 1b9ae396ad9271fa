/*
 * Loads the voucher list through the cache service and keeps the full list. It then shows only
 * vouchers that are accessible and whose activation end date is today or later, ordered from the
 * soonest to expire. Both the cache path and the server path go through LoadAsync and differ only
 * by the forceServerData flag. Display labels are filled in on each shown voucher before the
 * observable collection is replaced. The id of the voucher to show first comes from the navigation
 * parameter with the key "id".
 */
namespace Bill.UI.BonAchat
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Bill.Business.Resources;
    using Bill.Models.BonAchat;
    using Bill.Business.Models.Services;
    using Bill.Services;
    using Bill.Business.Services;
    using Bill.Business.Services.Statistics;
    using Bill.UI;
    using Bill.Utils.Extensions;
    using Bill.Utils.Helpers;
    using Bill.Business.Utils.Helpers;
    using Xamarin.Forms;

    public class CouponsVoucherViewModelBase : PageViewModelCacheAware
    {
        internal const string CouponVoucherIdKey = "id";

        private ObservableCollection<Voucher> _couponsVoucher;
        private bool _hasCouponsVoucher;
        private int _couponSelectedIndex;
        protected List<Voucher> AllcouponsVoucher;

        /// <summary>
        /// A new Command is created each time the property is read.
        /// </summary>
        public Command ShowConditionsCommand { get { return new Command(this.ShowConditions); } }
        public string CurrentCouponId { get; protected set; }
        public VoucherInfo VoucherInfo { get; set; }
        public ObservableCollection<Voucher> CouponsVoucher
        {
            get
            {
                return this._couponsVoucher;
            }

            set
            {
                if (this.SetDataBoundProperty(ref this._couponsVoucher, value, false))
                {
                    // This is recomputed only when the setter reports a change, and a null or
                    // empty collection gives false.
                    this.HasCouponsVoucher = (this._couponsVoucher != null && this._couponsVoucher.Any());
                }
            }
        }

        /// <summary>
        /// Is there any coupons
        /// </summary>
        public bool HasCouponsVoucher
        {
            get
            {
                return this._hasCouponsVoucher;
            }

            set
            {
                this.SetDataBoundProperty(ref this._hasCouponsVoucher, value);
            }
        }

        public int CouponSelectedIndex
        {
            get
            {
                return this._couponSelectedIndex;
            }

            set
            {
                SetDataBoundProperty(ref this._couponSelectedIndex, value);
            }
        }

        public CouponsVoucherViewModelBase()
            : base(LoadingMode.LoadFromCacheOrServer, StatisticsInfo.Modules.Vouchers, BatchProxyService.TrackView.None)
        {
        }

        internal override void AddParameter(string key, string value)
        {
            base.AddParameter(key, value);

            // on recupere le parametre envoyé à la vue
            this.CurrentCouponId = this.Parameters.FirstOrDefault(parameter => parameter.Key == CouponVoucherIdKey)?.Value;
        }

        public override async Task<bool> LoadDataFromCache()
        {
            return await LoadAsync(false);
        }

        public override async Task<bool> LoadDataFromServer()
        {
            return await LoadAsync(true);
        }

        protected virtual async Task<bool> LoadAsync(bool forceServerData)
        {
            // The server path forces a refresh, and server errors are not thrown, so a failure
            // shows up here as null.
            this.VoucherInfo = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<VoucherInfo>(ServiceDescriptor.LISTE_VOUCHER, this.ViewModelCancellationToken, forceUpdate: forceServerData, throwsServerOnException: false);

            // When the info is null, the current collections are left untouched and the load
            // reports failure.
            if (VoucherInfo == null) return false;

            List<Voucher> tempVoucherToDisplay;
            try
            {
                // The unfiltered list is kept for subclasses, while only the filtered copy is
                // bound to the view.
                this.AllcouponsVoucher = this.VoucherInfo.Vouchers;
                // Only the dates are compared, so a voucher ending today at 08:00 is still kept at
                // 20:00 the same day.
                tempVoucherToDisplay =
                    this.VoucherInfo.Vouchers.Where(coupon => coupon.ActivationEndDate.Date >= DateTime.Now.Date)
                        .OrderBy(c => c.ActivationEndDate)
                        .ToList();
            }
            catch
            {
                // Any failure, such as a null Vouchers list, ends in an empty display, so
                // HasCouponsVoucher becomes false.
                tempVoucherToDisplay = new List<Voucher>();
            }
            tempVoucherToDisplay = tempVoucherToDisplay.Where(c => c.VoucherIsAccessible).ToList();
            // Labels are set before the collection is assigned, so the bound views find them
            // already filled.
            this.ComputeLabels(tempVoucherToDisplay, this.VoucherInfo);
            this.CouponsVoucher = new ObservableCollection<Voucher>(tempVoucherToDisplay);

            return true;
        }

        private void ShowConditions()
        {
            if (this.CouponsVoucher != null)
            {
                // The conditions text is read from VoucherInfo, even though the check is made on
                // CouponsVoucher.
                MessageHelper.DisplayInformation(TextResources.Compte_BonAchat_CGUTitre, this.VoucherInfo.CouponVoucherGeneralConditions);
            }
        }

        protected void ComputeLabels(List<Voucher> voucherCoupons, VoucherInfo cgu)
        {
            foreach (var coupon in voucherCoupons)
            {
                coupon.VoucherDescriptionLabel = string.Format(TextResources.Compte_BonAchat_Description, coupon.VoucherOrigin);
                coupon.VoucherDiscountLabel = string.Format(TextResources.Compte_BonAchat_Reduction, coupon.DiscountText);
                coupon.VoucherDescriptionAndDiscountLabel = coupon.VoucherDescriptionLabel + " " + coupon.VoucherDiscountLabel;
                // The conditions template receives the current store name as {0}, the begin date
                // as {1} and the activation end date as {2}.
                coupon.VoucherConditionsAllLabel = string.Format(cgu.CouponVoucherConditions, App.AppContext.CurrentMagasin.Name, coupon.VoucherBeginDate.ToFormattedAbstractDate(), coupon.ActivationEndDate.ToFormattedAbstractDate());
                // Windows, old Mac and Unix line endings all split the text into lines.
                string[] lines = coupon.VoucherConditionsAllLabel.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

                try
                {
                    // When the text has fewer than three lines, the exception is swallowed: with
                    // two lines, parts one and two are set and part three keeps its earlier value.
                    coupon.VoucherConditionsPartOneLabel = lines[0];
                    coupon.VoucherConditionsPartTwoLabel = lines[1];
                    coupon.VoucherConditionsPartThreeLabel = lines[2];
                }
                catch
                {
                }
            }
        }
    }
}
