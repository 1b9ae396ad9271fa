/*
 * Loads a web address from the preferences endpoint and exposes it as Url, along with loading and
 * no-data flags. OnAppearingAsync sets IsLoading, and when offline it stops early with a
 * no-connection warning message. Otherwise it fetches the preference list through CRCCacheService
 * and assigns Url only when the address differs. After a new Url is set, IsLoading stays true
 * until PageLoadedCommand runs, which sets IsLoaded and clears IsLoading.
 */
using System.Threading.Tasks;
using Bill.Core.Messages.Msg;
using Bill.Core.RestConsumer;
using Bill.Models.Preferences;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Abstract;
using Bill.Services.Statistics;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.AlloTormelia
{
    public class AlloTormeliaDataViewModel : PageViewModelBase
    {
        #region Member Declarations

        private string _url;

        #endregion Member Declarations

        #region Properties

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                SetDataBoundProperty(ref _url, value);
            }
        } 

        #endregion Properties

        #region General Properties

        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public Command PageLoadedCommand => new Command(PageLoaded);

        #endregion

        #region Constructor

        public AlloTormeliaDataViewModel()
            : base(StatisticsInfo.Modules.FirebaseAccount)
        {
        }

        public override async Task OnAppearingAsync()
        {
            IsLoading = true;

            if (!IsNetworkConnected)
            {
                NoConnectionNoData = true;
                IsLoading = false;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
                return;
            }

            // The fetch repeats on every appearance. When the returned address equals the current
            // Url, IsLoading is cleared here instead of waiting for PageLoaded.
            var configuration = await DependencyService.Get<CRCCacheService>().FetchAsync<PreferenceKeyValueListResponse>(ServiceDescriptor.GET_PREFERENCES_KEYVALUE,
                                                                                                                                    ViewModelCancellationToken);

            // Url keeps its previous value when the fetch fails or returns no address; without
            // any Url the no-data state is shown.
            if (configuration.IsSuccessful && configuration.AlloTormeliaURL != null && configuration.AlloTormeliaURL != Url)
                Url = configuration.AlloTormeliaURL;
            else
                IsLoading = false;

            NoConnectionNoData = Url == null;
        }

        private void PageLoaded()
        {
            IsLoaded = true;
            IsLoading = false;
        }

        #endregion Constructor
    }
}
