using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.AlloTormelia
{
    /// <summary>
    /// Shows a support web page whose address comes from the preferences service.
    /// </summary>
    public class AlloTormeliaDataViewModel : PageViewModelBase
    {
        #region Attributes
        string _url;
        #endregion

        #region Properties
        public string Url { get { return _url; } set { SetDataBoundProperty(ref _url, value); } }
        public string PageTitle => TextResources.Compte_MonCompte_AlloTormelia;
        #endregion

        #region Commands

        public Command PageLoadedCommand => new Command(PageLoaded);
        #endregion

        public AlloTormeliaDataViewModel() : base(StatisticsInfo.Modules.AlloTormelia, BatchProxyService.TrackView.None)
        {
        }

        #region Public Method
        /// <summary>
        /// Offline or without a new URL, the page stops loading at once; otherwise the loader stays on until the web
        /// view calls PageLoadedCommand.
        /// </summary>
        public async override Task OnAppearingAsync()
        {
            IsLoading = true;
            if (!IsNetworkConnected)
            {
                NoConnectionNoData = true;
                IsLoading = false;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoInternetToast, DisplayStatusMessage.Severity.Warning));
                return;

            }
            var cacheService = DependencyService.Get<CRCCacheService>();
            var keyvalue = await cacheService.FetchAsync<PreferenceKeyValueListResponse>(ServiceDescriptor.GET_PREFERENCES_KEYVALUE, ViewModelCancellationToken);
            // Without a returned URL the previous Url is kept; the no-data state is cleared
            // only when a Url is available. A kept or unchanged Url loads nothing, so the
            // loader stops here.
            if (keyvalue.IsSuccessful && keyvalue.AlloTormeliaURL != null && keyvalue.AlloTormeliaURL != Url)
            {
                Url = keyvalue.AlloTormeliaURL;
            }
            else
                IsLoading = false;
            NoConnectionNoData = Url == null;
        }
        /// <summary>
        /// Bound to the web view's load-finished event; it is what ends the loading state.
        /// </summary>
        void PageLoaded()
        {
            IsLoaded = true;
            IsLoading = false;
        }
        #endregion
    }
}
