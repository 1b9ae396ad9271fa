using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.UI.Shared.Bills;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Bill.Models;
using Xamarin.Forms;
using Bill.Api.V4Api.Models.Allotormelia;
using Newtonsoft.Json.Linq;

namespace Bill.UI.Settings
{
	/// <summary>
	/// ViewModel of <see cref="AlloTormeliaDataView"/>
	/// </summary>
	public class AlloTormeliaDataViewModel : PageViewModelBase
	{
        private readonly string _urlToLoad;
        private string _url;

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
        
        public string PageTitle { get; private set; }

        /// <summary>
        /// A new Command is created on every read of this property; each one runs PageLoaded.
        /// </summary>
        public Command PageLoadedCommand { get { return new Command(PageLoaded); } }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="AlloTormeliaDataViewModel"/> class.
        /// </summary>
        /// <param name="urlToLoad">An url of a page to load.</param>
        /// <param name="pageTitle">A title of a page.</param>
		public AlloTormeliaDataViewModel(string urlToLoad, string pageTitle)
            : base(StatisticsInfo.Modules.FirebaseAccount, TrackView.None)
		{
            IsLoaded = false;
            _urlToLoad = urlToLoad;
            PageTitle = pageTitle;
		}

        #endregion

        #region PageViewModelBase methods

        public override void OnAppearing()
        {
            // Loading is raised before the base call so the indicator is already on while the base
            // appearing logic runs.
            IsLoading = true;
            
            base.OnAppearing();

            // When offline the page URL is never assigned, so the view has nothing to load; the
            // warning and the no-data flag replace it, and loading is cleared here because
            // PageLoaded will not run.
            if (!IsNetworkConnected)
            {
                NoConnectionNoData = true;
                IsLoading = false;
                Messenger.Default.Send(
                    new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning)
                    );
                return;
            }
                        
            // Url is assigned only after the connectivity check, so navigation starts on appearing
            // rather than at construction. Appearing again on the same Url loads nothing, so the
            // loader stops here.
            if (Url == _urlToLoad)
                IsLoading = false;
            Url = _urlToLoad;

            NoConnectionNoData = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Marks the page as loaded and ends the loading state.
        /// </summary>
        private void PageLoaded()
        {
            IsLoaded = true;
            IsLoading = false;
        }
        #endregion
    }
}
