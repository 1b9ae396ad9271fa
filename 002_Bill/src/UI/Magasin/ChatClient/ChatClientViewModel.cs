/*
 * Fetches the chat URL through the cache service when the page appears and exposes it for binding.
 * The loading flag follows a set order: it goes on at the start of OnAppearingAsync and stays on
 * after a successful fetch. It goes off only when the fetch fails or when the view reports
 * navigation by running IsNavigatedTriggeredCommand.
 */
using System;
using System.Threading.Tasks;
using Bill.Behaviors;
using Bill.Data;
using Bill.Models.Magasin.ChatClient;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics.StatisticsInfo;
using Xamarin.Forms;

namespace Bill.UI.Magasin.ChatClient
{
    public class ChatClientViewModel : PageViewModelBase
    {
        #region Privates members

        private string _webContentUrl;

        #endregion

        #region Public properties

        public string WebContentUrl
        {
            get { return _webContentUrl; }
            set { SetDataBoundProperty(ref _webContentUrl, value); }
        }

        /// <summary>
        /// Each read of this property builds a new Command, so two reads never return the same
        /// instance.
        /// </summary>
        public Command IsNavigatedTriggeredCommand => new Command(IsNavigatedTriggered);

        #endregion

        #region Constructors

        public ChatClientViewModel() : base(Modules.None, TrackView.None) { }

        #endregion

        #region Appearing

        public override async Task OnAppearingAsync()
        {
            IsLoading = true;

            var chatClientResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<ChatClientResponse>(ServiceDescriptor.CHAT_CLIENT_MAGASIN, ViewModelCancellationToken);

            // On failure WebContentUrl keeps its previous value. No navigation will follow to
            // clear the flag, so it is cleared here.
            if (!chatClientResponse.IsSuccessful)
            {
                IsLoading = false;
                return;
            }

            // IsLoading stays true on purpose here. It is cleared once the view signals through
            // IsNavigatedTriggeredCommand.
            WebContentUrl = chatClientResponse.Url;
        }

        #endregion

        #region Navigation

        private void IsNavigatedTriggered()
        {
            IsLoading = false;
        }

        #endregion
    }
}
