/*
 * Backs the notification tab with two opt-in toggles, offers and games. When a toggle's value
 * actually changes, it records the new state as an analytics user property. It then asks
 * NotificationService to register the matching origin, Bons or Grattage, with the new flag. It
 * also exposes the static GoToEnseigne helper, which ConsentementViewModel reuses.
 */
using Bill.Services;
using Bill.ViewModels.Divers;
using Xamarin.Forms;
using Bill.Business.Services.Abstract;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Preferences
{
    public class NotificationsViewModel : PageViewModelBase
    {
        private readonly IFirebaseAnalyticsService _firebaseStatisticService = DependencyService.Get<IFirebaseAnalyticsService>();

        private bool _isOptinCommunicationToggled;
        private bool _isOptinGamesToggled;

        public NotificationsViewModel() : base(StatisticsInfo.Modules.None) { }

        public bool IsOptinCommunicationToggled
        {
            get => _isOptinCommunicationToggled;
            set
            {
                if (SetDataBoundProperty(ref _isOptinCommunicationToggled, value) is false) return;

                _firebaseStatisticService.SetUserProperties("optin_offer", value ? "1" : "0");
                // RegisterNotificationAsync is started without being awaited, so the setter
                // returns without waiting for registration to finish. The same applies to the
                // games toggle below.
                DependencyService.Get<NotificationService>().RegisterNotificationAsync(NotificationRegisterOrigin.Bons, _isOptinCommunicationToggled);
            }
        }

        public bool IsOptinGamesToggled
        {
            get => _isOptinGamesToggled;
            set
            {
                if (SetDataBoundProperty(ref _isOptinGamesToggled, value) is false) return;
            
                _firebaseStatisticService.SetUserProperties("optin_games", value ? "1" : "0");
                DependencyService.Get<NotificationService>().RegisterNotificationAsync(NotificationRegisterOrigin.Grattage, _isOptinGamesToggled);
            }
        }

        public Command GoToEnseigneCommand => new Command(GoToEnseigne);

        internal static void GoToEnseigne()
        {
            TutoHtmlLabelModalViewModel modalViewModel = new TutoHtmlLabelModalViewModel();
            // Passes ShowCase.Enseigne by its enum name as the "case" parameter before the modal
            // is pushed.
            modalViewModel.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Enseigne.ToString());
            DependencyService.Get<Services.NavigationService>().PushModal(modalViewModel);
        }
    }
}
