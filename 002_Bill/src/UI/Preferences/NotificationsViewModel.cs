/*
 * A view model for notification preferences in which six boolean fields back data-bound
 * properties. Each toggle setter reports the new state as an analytics user property, but only
 * when SetDataBoundProperty returns true. The communication and games toggles also re-register
 * notifications through NotificationService, each with its own origin, while the mail and SMS
 * toggles share one combined property. The Enabled flags only gate the SMS and mail toggles, and
 * their setters have no side effects.
 */
using Bill.Services.Abstract;
using Bill.UI.Divers;
using Xamarin.Forms;

namespace Bill.UI.Preferences
{
    public class NotificationsViewModel : PageViewModelBase
    {
        /// <summary>
        /// Resolved once, when the view model is constructed, and shared by every toggle setter.
        /// </summary>
        readonly IFirebaseAnalyticsService _firebaseStatisticService
            = DependencyService.Get<IFirebaseAnalyticsService>();

        bool _isOptinCommunicationToggled;
        bool _isOptinGamesToggled;
        bool _isOptinMailToggled;
        bool _isOptinSmsToggled;
        bool _isOptinSmsEnabled;
        bool _isOptinMailEnabled;

        public bool IsOptinSmsEnabled
        {
            get => _isOptinSmsEnabled;
            set => SetDataBoundProperty(ref _isOptinSmsEnabled, value);
        }
        public bool IsOptinMailEnabled
        {
            get => _isOptinMailEnabled;
            set => SetDataBoundProperty(ref _isOptinMailEnabled, value);
        }

        public bool IsOptinSmsToggled
        {
            get => _isOptinSmsToggled;
            set
            {
                // Tracking runs only when SetDataBoundProperty reports a change, so assigning the
                // current value sends nothing.
                if (SetDataBoundProperty(ref _isOptinSmsToggled, value))
                    TrackOptinChange();
            }
        }

        public bool IsOptinMailToggled
        {
            get => _isOptinMailToggled;
            set
            {
                if (SetDataBoundProperty(ref _isOptinMailToggled, value))
                    TrackOptinChange();
            }
        }

        public bool IsOptinCommunicationToggled
        {
            get => _isOptinCommunicationToggled;
            set
            {
                if (SetDataBoundProperty(ref _isOptinCommunicationToggled, value))
                {
                    _firebaseStatisticService.SetUserProperties("optin_offer", value ? "1" : "0");
                    // Passes the field, which already holds the new value here, so the
                    // registration and the reported user property agree.
                    DependencyService.Get<Services.NotificationService>().RegisterNotificationAsync(Services.NotificationRegisterOrigin.Bons, _isOptinCommunicationToggled);
                }
            }
        }
        
        public bool IsOptinGamesToggled
        {
            get => _isOptinGamesToggled;
            set
            {
                if (SetDataBoundProperty(ref _isOptinGamesToggled, value))
                {
                    _firebaseStatisticService.SetUserProperties("optin_games", value ? "1" : "0");
                    DependencyService.Get<Services.NotificationService>().RegisterNotificationAsync(Services.NotificationRegisterOrigin.Weko, _isOptinGamesToggled);
                }
            }
        }

        public Command GoToEnseigneCommand => new Command(GoToEnseigne);


        public NotificationsViewModel() : base(Services.Statistics.StatisticsInfo.Modules.None)
        {
        }

        /// <summary>
        /// Mail and SMS share one property: mail on with SMS off gives "1", and only both off gives
        /// "0".
        /// </summary>
        void TrackOptinChange()
        {
            _firebaseStatisticService.SetUserProperties(
                "optin_mouvement",
                IsOptinMailToggled || IsOptinSmsToggled ? "1" : "0");
        }

        /// <summary>
        /// Static and internal, so it runs without an instance. It opens the modal tutorial screen
        /// in its Enseigne case by passing the case name as a string parameter.
        /// </summary>
        internal static void GoToEnseigne()
        {
            var tutoHtmlViewModel = new TutoHtmlLabelModalViewModel();
            tutoHtmlViewModel.AddParameter(
                "case",
                TutoHtmlLabelModalViewModel.ShowCase.Enseigne.ToString());
            DependencyService.Get<Services.NavigationService>().PushModal(tutoHtmlViewModel);
				}
    }
}
