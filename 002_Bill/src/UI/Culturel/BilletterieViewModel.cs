/*
 * Loads the address of a web page for the ticketing view. On appearing, when the network is up, it
 * marks the page as loading and publishes the URL-encoded request URL. When it is down, it flags
 * the missing data and broadcasts a no-connection warning. PageLoadedCommand ends the loading
 * state.
 */
using System.Threading.Tasks;
using Bill.Core.Messages.Msg;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Common;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using static Bill.Services.BatchProxyService;

namespace Bill.UI.Culturel
{
    public class BilletterieViewModel : PageViewModelBase
    {
        #region Events handling

        private string _url;

        public Command PageLoadedCommand => new Command(PageLoaded);

        #endregion

        #region Properties

        public string URL
        {
            get => _url;
            set => SetDataBoundProperty(ref _url, value);
        }

        #endregion

        #region Public Functions

        public BilletterieViewModel() : base(StatisticsInfo.Modules.Culturel, TrackView.Billetterie)
        {
        }

        /// <summary>
        /// Counterpart of OnAppearingAsync: once the command fires, this clears the loading flags
        /// that the online branch set.
        /// </summary>
        private void PageLoaded()
        {
            IsLoaded = true;
            IsLoading = false;
        }

		#endregion
		
        #region Inheritance

        public override async Task OnAppearingAsync()
        {
            if (IsNetworkConnected)
            {
                // The flags are set before the await, so the loading state covers both the URL
                // fetch and the time until PageLoaded runs.
                IsLoaded = false;
                IsLoading = true;
                URL = UrlHelper.UrlEncode(await ServiceDescriptor.BILLETTERIE.GetRequestUrl());
            }
            else
            {
                // Offline, no URL is requested, and URL keeps whatever value it already had.
                NoConnectionNoData = true;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion,
                    DisplayStatusMessage.Severity.Warning));
            }
        }

        #endregion
    }
}
