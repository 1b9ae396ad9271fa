/*
 * Holds the consent toggles and contact details for the preferences screen. PreferencesViewModel
 * fills them in on load and reads them back when the page disappears. Each toggle setter mirrors
 * its state to an analytics user property, but only when SetDataBoundProperty reports a change.
 * The profiling toggle writes its own property, while the mail and SMS toggles share one combined
 * property. The Enabled flags and contact fields are plain bindable values with no side effect.
 */
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.Compte.PersonalData;
using Xamarin.Forms;

namespace Bill.ViewModels.Preferences
{
    public class ConsentementViewModel : PageViewModelBase
    {
        private readonly IFirebaseAnalyticsService _firebaseStatisticService = DependencyService.Get<IFirebaseAnalyticsService>();
        private bool _isOptinProfilageToggled;
        private string _mobilePhoneNumber;
        private string _email;
        private bool _isOptinMailToggled;
        private bool _isOptinSmsToggled;
        private bool _isOptinSmsEnabled;
        private bool _isOptinMailEnabled;

        public ConsentementViewModel() : base(StatisticsInfo.Modules.None) {}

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

        public bool IsOptinProfilageToggled
        {
            get => _isOptinProfilageToggled;
            set
            {
                // The analytics property is sent only when SetDataBoundProperty returns true, so
                // setting the value it already holds sends nothing.
                if (SetDataBoundProperty(ref _isOptinProfilageToggled, value))
                {
                    _firebaseStatisticService.SetUserProperties("optin_profilage", IsOptinProfilageToggled ? "1" : "0");
                }
            }
        }

        public bool IsOptinMailToggled
        {
            get => _isOptinMailToggled; 
            set
            {
                if (SetDataBoundProperty(ref _isOptinMailToggled, value))
                {
                    TrackOptinChange();
                }
            }
        }

        public string MobilePhoneNumber
        {
            get => _mobilePhoneNumber;
            set => SetDataBoundProperty(ref _mobilePhoneNumber, value);
        }

        public string Email
        {
            get => _email;
            set => SetDataBoundProperty(ref _email, value);
        }

        public bool IsOptinSmsToggled
        {
            get => _isOptinSmsToggled;
            set
            {
                if (SetDataBoundProperty(ref _isOptinSmsToggled, value))
                {
                    TrackOptinChange();
                }   
            }
        }

        /// <summary>
        /// Reuses the static helper from NotificationsViewModel, so this tab and the notifications
        /// tab open the same modal.
        /// </summary>
        public Command GoToEnseigneCommand => new Command(NotificationsViewModel.GoToEnseigne);
        public Command GoToModifyPersonalDataCommand => new Command(GoToModifyPersonalData);

        private void GoToModifyPersonalData()
        {
            NavigationService.Push<ModifyPersonalDataViewModel>(isAnimated: true);
        }

        private void TrackOptinChange()
        {
            // Combined flag: "1" if either channel is on and "0" only when both are off; for
            // example, mail false and SMS true gives "1". Both setters call this, so each one
            // reports the other toggle's current value too.
            _firebaseStatisticService.SetUserProperties("optin_mouvement", IsOptinMailToggled || IsOptinSmsToggled ? "1" : "0");
        }
    }
}
