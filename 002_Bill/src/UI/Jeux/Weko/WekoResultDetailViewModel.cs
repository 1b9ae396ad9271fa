using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Bill.Data;
using Bill.Models;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.BonAchats;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Weko
{
    /// <summary>
    /// Page model for one Weko result: it loads the detail for the id passed in the page parameters
    /// and, for a winning result, sets up a button that either warns the user or opens the coupons
    /// list.
    /// </summary>
    public class WekoResultDetailViewModel : PageViewModelBase
    {
        /// <summary>
        /// Key of the navigation parameter holding the result id; its value must parse as an int or
        /// nothing is loaded.
        /// </summary>
        internal const string WekoResultIdKey = "id";

        #region Properties
        public Command ResultatWekoCommand => new Command(ResultatWeko);

        private WekoHistoryDetail _detail = null;
        public WekoHistoryDetail Detail
        {
            get { return _detail; }
            set { SetDataBoundProperty(ref _detail, value); }
        }

        private bool _displayResultatWekoButton = false;
        public bool DisplayResultatWekoButton
        {
            get { return _displayResultatWekoButton; }
            set => SetDataBoundProperty(ref _displayResultatWekoButton, value);
        }

        private string _resultatWekoLabelButton;

        public string ResultatWekoLabelButton
        {
            get { return _resultatWekoLabelButton; }
            set => SetDataBoundProperty(ref _resultatWekoLabelButton, value);
        }
        #endregion

        #region Constructor
        public WekoResultDetailViewModel() : base(StatisticsInfo.Modules.Weko, BatchProxyService.TrackView.None)
        {

        }
        #endregion

        #region Command
        /// <summary>
        /// Bound to the button that LoadAsync shows only after Detail is set. It tests the same
        /// condition LoadAsync uses to pick the withdraw label: gains to collect in store with
        /// vouchers not yet distributed show a warning popup instead of navigating.
        /// </summary>
        void ResultatWeko()
        {
            // Si on à gagner un bon d'achat et qu'il n'y à pas eu distribution alors on affiche la popup d'avertissement.
            if (Detail.HasToCollectInStore && !Detail.VouchersDistributed)
            {
                MessageHelper.DisplayInformation(TextResources.Jeux_ResultatWeko_MesGainsPopupTitre, TextResources.Jeux_ResultatWeko_MesGainsPopupDescription);
                return;
            }

            NavigationService.PushViewFromTabControl<BonAchat.AllCouponsVoucherViewModel>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs on every appearance, so the detail is fetched again each time the page is shown.
        /// </summary>
        public override Task OnAppearingAsync() => LoadAsync();

        async Task LoadAsync()
        {
            try
            {
                IsLoading = true;

                var idParameter = Parameters.FirstOrDefault(parameter => parameter.Key == WekoResultIdKey);

                // A missing or non-numeric id returns early; the finally block still clears
                // IsLoading, but IsLoaded is not set.
                if (idParameter == null || !int.TryParse(idParameter.Value, out int wekoId))
                    return;

                var payload = new WekoHistoryDetailPayload { Id = wekoId };

                // The fetch is described by the service name and the id string, and the payload
                // carries the same id.
                var detail = await DependencyService.Get<CRCCacheService>().FetchAsync<WekoHistoryDetail>(
                new ServiceDescriptor(ServiceDescriptor.GET_WEKOHISTORYDETAIL,
                wekoId.ToString(),
                payload),
                              ViewModelCancellationToken);

                // A null result sets NoConnectionNoData only when offline; online with no data, it
                // stays false.
                if (detail is null)
                {
                    NoConnectionNoData = !IsNetworkConnected;
                    return;
                }

                Detail = detail;

                // For a result that did not win, the button properties keep their earlier values,
                // which are hidden and null on first load.
                if (Detail.HasWin)
                {
                    if (Detail.HasToCollectInStore && !Detail.VouchersDistributed)
                    {
                        DisplayResultatWekoButton = true;
                        ResultatWekoLabelButton = TextResources.Jeux_ResultatWeko_RetirerMesGains;
                    }
                    else
                    {
                        // With nothing to collect in store, the button shows only once vouchers
                        // are distributed; HasToCollectInStore false and VouchersDistributed false
                        // leave it hidden.
                        DisplayResultatWekoButton = Detail.VouchersDistributed;
                        ResultatWekoLabelButton = TextResources.Jeux_ResultatWeko_MesGains;
                    }

                }

                IsLoaded = true;

            }
            finally
            {
                IsLoading = false;

            }
        }
        #endregion

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Each time the page disappears after a winning detail has loaded, the win event is
            // tagged again.
            if (Detail != null && Detail.HasWin)
            {
                DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.WekoGagnant);

            }
        }
    }
}
