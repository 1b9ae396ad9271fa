/*
 * View model for a consent preferences page that holds a profiling opt-in flag, a phone number and
 * an email for data binding, and offers commands that open other pages. Turning the opt-in on or
 * off is also sent to Firebase analytics as a user property.
 */
using Bill.Framework;
using Bill.Services;
using Bill.Services.Abstract;
using Bill.Services.Dependency;
using Bill.Services.Statistics;
using Bill.UI.Preferences;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace Bill.UI.Preferences
{
    public class ConsentementViewModel : PageViewModelBase
    {
        /// <summary>
        /// Resolved from the Xamarin.Forms DependencyService once, when each view model instance is
        /// created.
        /// </summary>
        private readonly IFirebaseAnalyticsService _firebaseStatisticService =
            DependencyService.Get<IFirebaseAnalyticsService>();

        public ConsentementViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {
        }

        private bool _isOptinProfilageToggled;

        public bool IsOptinProfilageToggled
        {
            get => _isOptinProfilageToggled;
            set
            {
                // The analytics call runs only when SetDataBoundProperty returns true, and it
                // reads the already-updated property, sending "1" for on and "0" for off.
                if (SetDataBoundProperty(ref _isOptinProfilageToggled, value))
                {
                    _firebaseStatisticService.SetUserProperties("optin_profilage",
                        IsOptinProfilageToggled ? "1" : "0");
                }
            }
        }

        private string _mobilePhoneNumber;

        public string MobilePhoneNumber
        {
            get => _mobilePhoneNumber;
            set => SetDataBoundProperty(ref _mobilePhoneNumber, value);
        }

        private string _email;

        public string Email
        {
            get => _email;
            set => SetDataBoundProperty(ref _email, value);
        }

        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public Command GoToEnseigneCommand => new Command(NotificationsViewModel.GoToEnseigne);

        public Command GoToModifyPersonalDataCommand => new Command(GoToModifyPersonalData);

        private void GoToModifyPersonalData()
        {
            NavigationService.Push<UI.Compte.PersonalData.ModifyPersonalDataViewModel>(true, false);
        }
    }
}
