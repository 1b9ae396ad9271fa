/*
 * Wraps the user's last ticket for the home screen. The constructor builds a deeplink from the
 * ticket number, store number and date. IsVisible hides the card once that exact deeplink is
 * stored in the cache under LastTicketDeeplinkKey.
 */
using Bill.Services;
using Bill.Business.Services;
using Bill.Business.Models.Home;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.Models.Home
{
    public class LastTicketItemViewModel
    {
        internal const string LastTicketDeeplinkKey = "LastTicketDeeplinkKey";
        internal const string CountDismissTicketKey = "CountDismissTicketKey";
        public string TicketDeeplink { get; }
        
        /// <summary>
        /// Reads the cache on every access, so storing the deeplink elsewhere hides the item
        /// without rebuilding it. A newer ticket produces a different link and is shown again.
        /// </summary>
        public bool IsVisible =>
            CacheService.Current.GetStringValueIfExist(key: LastTicketDeeplinkKey) != TicketDeeplink;

        public Command GoToLastTicketCommand { get; }
        public Command HideLastTicketCommand { get; }

        public LastTicketItemViewModel(LastTicketResponse lastTicketResponse, Command goToLastTicketCommand, Command hideLastTicketCommand)
        {
            TicketDeeplink = "tormeliaheyo://compte/tickets/detailticket" +
                             $"?id={lastTicketResponse.Id}&idStore={lastTicketResponse.MagasinId}&date={lastTicketResponse.Date}&" +
                             "fromhome=true";
            // The commands are supplied by the caller; this class only holds them for binding.
            GoToLastTicketCommand = goToLastTicketCommand;
            HideLastTicketCommand = hideLastTicketCommand;
        }
    }
}
