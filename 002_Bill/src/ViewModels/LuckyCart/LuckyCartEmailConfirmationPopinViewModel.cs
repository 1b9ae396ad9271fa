/*
 * Shows a popup asking the signed-in user to confirm the email address on their account before a
 * web page opens, and remembers the day of the last confirmation in the cache.
 * IsConfirmationRequired reads that cached day. Both paths end in GoToLuckyCartAsync, which writes
 * the day, closes a popup and pushes the web content page. The change-email path first swaps this
 * popup for an edit popup whose callback runs that same method.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using Bill.ViewModels.WebContent;

namespace Bill.ViewModels.LuckyCart
{
    public class LuckyCartEmailConfirmationPopinViewModel : PageViewModelBase
    {
        /// <summary>
        /// Number of days a confirmation stays valid. The check uses a strict greater-than, so
        /// confirmation is asked again only once 61 days have passed.
        /// </summary>
        private const int EmailConfirmedDaysCount = 60;
        private const string LuckyCartConfirmationEmailKey = "LuckyCartConfirmationEmailDate";
        private readonly StatisticsInfo.Modules _statisticsInfo;
        private readonly string _luckyCartUrlRedirect;
        private readonly string _luckyCartWebviewTitle;

        public string Description { get; set; }

        public string Title => "Confirmer adresse email";

        public CommandAsync GoToLuckyCartCommand => new CommandAsync(GoToLuckyCartAsync);

        public CommandAsync ChangeMailAddressCommand => new CommandAsync(ChangeMailAddressAsync);

        public LuckyCartEmailConfirmationPopinViewModel(string luckyCartUrlRedirect, string luckyCartWebviewTitle, StatisticsInfo.Modules statisticsInfo) :
            base(statisticsInfo)
        {
            _luckyCartUrlRedirect = luckyCartUrlRedirect;
            _luckyCartWebviewTitle = luckyCartWebviewTitle;
            _statisticsInfo = statisticsInfo;

            // Built once, at construction. With no current account the email argument is null, and
            // string.Format puts an empty string in its place.
            Description = string.Format(TextResources.LuckCart_ConfirmationEmail_Description, AppContext.Context.CurrentAccount?.Infos.Email);
        }

        private async Task ChangeMailAddressAsync()
        {
            await NavigationService.PopPopupAsync();
            // The callback runs GoToLuckyCartAsync, so finishing the edit also stores the date and
            // opens the same web page.
            var vm = new LuckyCartEmailModificationPopinViewModel(() => GoToLuckyCartAsync());
            await NavigationService.PushPopupAsync(vm);
        }

        private async Task GoToLuckyCartAsync()
        {
            // Stores today's date under the shared key before leaving; IsConfirmationRequired
            // reads this value later.
            Business.Services.CacheService.Current.AddValueString(LuckyCartConfirmationEmailKey, DateTime.Now.Date);
            await NavigationService.PopPopupAsync();
            NavigationService.Push(new WebContentViewModel(_luckyCartUrlRedirect, _luckyCartWebviewTitle, _statisticsInfo, null, true));
        }

        internal static bool IsConfirmationRequired()
        {
            if (AppContext.Context.CurrentAccount == null)
            {
                return false;
            }

            var storedLuckyCartConfirmationEmailDate = Business.Services.CacheService.Current.GetStringValueIfExist(LuckyCartConfirmationEmailKey);


            // A missing or unparseable value counts as never confirmed, so the popup is required.
            if (storedLuckyCartConfirmationEmailDate == null || !DateTime.TryParse(storedLuckyCartConfirmationEmailDate, out var parsedDate))
            {
                return true;
            }

            // Compares calendar days only. A date stored 60 days ago gives 60, which is not over
            // 60, so no confirmation is needed; 61 days ago gives 61 and requires one.
            return (DateTime.Now.Date - parsedDate.Date).TotalDays > EmailConfirmedDaysCount;
        }
    }
}
