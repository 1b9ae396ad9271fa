/*
 * Loads a chat page: when the page appears, it fetches the chat URL through the cache service and
 * lets the bound web view load it. The loading indicator stays on until the navigated command
 * fires, or is cleared at once if the fetch fails.
 */
using System.Threading.Tasks;
using Bill.Business.Models.Magasin.ChatClient;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;
using Xamarin.Essentials;
using System;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;

namespace Bill.ViewModels.Magasin.ChatClient
{
    public class ChatClientViewModel : PageViewModelBase
    {
        private string _webContentUrl;
        public string WebContentUrl
        {
            get => _webContentUrl;
            set => SetDataBoundProperty(ref _webContentUrl, value);
        }

        /// <summary>
        /// Each read of this property returns a new Command.
        /// </summary>
        public Command IsNavigatedTriggeredCommand => new Command(IsNavigatedTriggered);

        public ChatClientViewModel() : base(StatisticsInfo.Modules.ChatClient)
        {

        }

        public override async Task OnAppearingAsync()
        {
            IsLoading = true;
            var chatClientResponse = await Xamarin.Forms.DependencyService.Get<CRCCacheService>().FetchAsync<ChatClientResponse>(ServiceDescriptor.CHAT_CLIENT_MAGASIN, ViewModelCancellationToken);
            // On failure, WebContentUrl keeps its previous value and loading stops.
            if (!chatClientResponse.IsSuccessful)
            {
                IsLoading = false;
                return;
            }
            // IsLoading is left true here; IsNavigatedTriggered clears it once navigation is
            // reported.
            WebContentUrl = chatClientResponse.Url;
        }

        private void IsNavigatedTriggered()
        {
            IsLoading = false;
        }
    }
}
