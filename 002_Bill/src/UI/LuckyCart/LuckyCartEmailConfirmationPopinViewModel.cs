/*
 * Decides whether the LuckyCart email confirmation popin must be shown, and handles the popin's
 * two exits. IsConfirmationRequired reads a confirmation date from the cache, and
 * GoToLuckyCartAsync writes today's date under the same key, so confirming hides the popin until
 * that date is more than 60 days old. Changing the address closes this popin and opens the
 * modification popin with GoToLuckyCartAsync as its success callback, so a successful change also
 * records the date and opens the LuckyCart web content.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.PortailAPI;
using Bill.Services;
using Bill.Services.BenefitDataService;
using Bill.Services.Statistics;
using Bill.UI.WebContent;

namespace Bill.UI.LuckyCart
{
    public class LuckyCartEmailConfirmationPopinViewModel : PageViewModelBase
    {
        /// <summary>
        /// GoToLuckyCartAsync writes this cache key and IsConfirmationRequired reads it, so
        /// renaming it makes earlier confirmations unreadable and the popin shows again.
        /// </summary>
        internal const string EmailConfirmedDateKey = "LuckyCartConfirmationEmailDate";
        const int EmailConfirmedDaysCount = 60;
        readonly StatisticsInfo.Modules _statisticsInfo;
        readonly string _luckyCartUrlRedirect;
        readonly string _luckyCartWebviewTitle;

        public string Description { get; set; }
        public string Title => "Confirmer adresse email";
        public CommandAsync GoToLuckyCartCommand => new CommandAsync(GoToLuckyCartAsync);
        public CommandAsync ChangeMailAddressCommand => new CommandAsync(ChangeMailAddressAsync);

        public LuckyCartEmailConfirmationPopinViewModel(string luckyCartUrlRedirect, string luckyCartWebviewTitle, StatisticsInfo.Modules statisticsInfo)
            : base(statisticsInfo)
        {
            _luckyCartUrlRedirect = luckyCartUrlRedirect;
            _luckyCartWebviewTitle = luckyCartWebviewTitle;
            _statisticsInfo = statisticsInfo;
            // With no current account the argument is null, which string.Format renders as empty
            // text.
            Description = string.Format(TextResources.LuckCart_ConfirmationEmail_Description, App.AppContext.CurrentAccount?.Email);
        }

        async Task ChangeMailAddressAsync()
        {
            await NavigationService.PopPopupAsync();

            var emailModificationPopinViewModel = new LuckyCartEmailModificationPopinViewModel(GoToLuckyCartAsync);
            await NavigationService.PushPopupAsync(emailModificationPopinViewModel);
        }

        async Task GoToLuckyCartAsync()
        {
            CacheService.Current.AddValueString(EmailConfirmedDateKey, DateTime.Now.Date);

            await NavigationService.PopPopupAsync();

            NavigationService.PushViewFromTabControl(new PageWebContentViewModel(_luckyCartUrlRedirect, _luckyCartWebviewTitle, _statisticsInfo));
        }

        internal static bool IsConfirmationRequired()
        {
            var account = App.AppContext.CurrentAccount;
            if (account == null)
                return false;

            string confirmedDate = CacheService.Current.GetStringValueIfExist(EmailConfirmedDateKey);

            // A missing or unparsable date requires confirmation. Otherwise whole days are
            // compared: a date 60 days ago gives 60, which is not above 60, so it returns false,
            // while 61 days ago returns true.
            return confirmedDate == null || 
                    !DateTime.TryParse(confirmedDate, out var confirmedDateTime) ||
                   (DateTime.Now.Date - confirmedDateTime.Date).TotalDays > EmailConfirmedDaysCount;
        }

    }
}
