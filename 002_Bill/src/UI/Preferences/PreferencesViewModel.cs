/*
 * Loads the user's preferences from cache and then from the server, and spreads one
 * PreferencesResponse over three child view models for settings, notifications and consent.
 * SetTabs also records the mail, SMS and profiling opt-ins as loaded. When the page disappears,
 * these snapshots are compared with the toggles, and only a difference updates the current account
 * and posts a SetOptin payload. The auto-standby toggle persists locally through an action that is
 * cleared while server data is bound, so loading does not write the value back.
 */
using System;
using System.Threading.Tasks;
using Bill.Models.Referentials;
using Bill.Models.Preferences;
using Bill.Services;
using Xamarin.Forms;
using Bill.Services.Statistics;
using Bill.Models.Services;
using Bill.UI.Divers;
using Bill.Services.Http;
using Bill.Models.PCE;

namespace Bill.UI.Preferences
{
    public class PreferencesViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Cache key under which UpdateAutoStandBy stores the auto-standby toggle.
        /// </summary>
        internal const string IsAutoStandbyToggledKey = "MISE_EN_VEILLE";

        public SettingsViewModel SettingsViewModel { get; } = new SettingsViewModel();
        public NotificationsViewModel NotificationsViewModel { get; } = new NotificationsViewModel(); 
        public ConsentementViewModel ConsentementViewModel { get; } =  new ConsentementViewModel();

        /// <summary>
        /// Snapshots of the opt-ins as last bound by SetTabs. They stay false until a response with
        /// Optins arrives.
        /// </summary>
        bool _currentIsOptinProfilage;
        bool _currentIsOptinSms;
        bool _currentIsOptinMail;

        public PreferencesViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Preferences)
        {
        }

        public override async Task<bool> LoadDataFromCache()
        {
            var cacheResult = await DependencyService.Get<CRCCacheService>()
                                                     .Get<PreferencesResponse>(ServiceDescriptor.GET_PREFERENCES,
                                                                               ViewModelCancellationToken);
            
            // On a cache miss or failure nothing is bound, and returning false reports this to the
            // base class.
            if (!cacheResult.IsSuccessful) return false;
            
            SetTabs(cacheResult);
            
            return true;
        }

        public override async Task<bool> LoadDataFromServer()
        {
            var serverResult = await DependencyService.Get<CRCCacheService>()
                                                      .FetchAsync<PreferencesResponse>(ServiceDescriptor.GET_PREFERENCES,
                                                                                       ViewModelCancellationToken);
             if (!serverResult.IsSuccessful)
             {
                 // The action is wired even when the fetch fails, so toggling auto-standby
                 // afterwards is still stored locally.
                 SettingsViewModel.OnAutoStandbyUpdatedAction = () => UpdateAutoStandBy();
                 return false;
             }
    
            // No update action while the data is being bound
            SettingsViewModel.OnAutoStandbyUpdatedAction = null;
            
            SetTabs(serverResult);
            
            // Restore the update action once the data is bound
            SettingsViewModel.OnAutoStandbyUpdatedAction = () => UpdateAutoStandBy();

            return true;
        }

        void SetTabs(PreferencesResponse preferencesResponse)
        {
            // These setters fire their own side effects: the communication and games toggles send
            // analytics and re-register notifications, and the mail and SMS toggles below update
            // the combined analytics property.
            NotificationsViewModel.IsOptinCommunicationToggled  = preferencesResponse.NotificationPreferences.HasOptinCommunication;
            NotificationsViewModel.IsOptinGamesToggled          = preferencesResponse.NotificationPreferences.HasOptinGames;
            SettingsViewModel.IsAutoStandbyToggled              = preferencesResponse.IsAutoStandByActivated;

            // Without Optins, only the first three values are bound, and the consent fields,
            // Enabled flags and snapshots keep their previous values.
            if (preferencesResponse.Optins is null) return;

            ConsentementViewModel.IsOptinProfilageToggled       = preferencesResponse.Optins.IsOptinProfilage;
            ConsentementViewModel.MobilePhoneNumber             = preferencesResponse.Optins.MobilePhoneNumber;
            ConsentementViewModel.Email                         = preferencesResponse.Optins.Email;
            // The SMS and mail toggles are enabled only when a phone number or email is present,
            // and an empty string counts as absent.
            NotificationsViewModel.IsOptinSmsEnabled            = !string.IsNullOrEmpty(preferencesResponse.Optins.MobilePhoneNumber);
            NotificationsViewModel.IsOptinMailEnabled           = !string.IsNullOrEmpty(preferencesResponse.Optins.Email);
            NotificationsViewModel.IsOptinMailToggled           = preferencesResponse.Optins.IsOptinMail;
            NotificationsViewModel.IsOptinSmsToggled            = preferencesResponse.Optins.IsOptinSms;

            _currentIsOptinProfilage                            = preferencesResponse.Optins.IsOptinProfilage;
            _currentIsOptinSms                                  = preferencesResponse.Optins.IsOptinSms;
            _currentIsOptinMail                                 = preferencesResponse.Optins.IsOptinMail;
        }

        protected override async Task OnDisappearingAsync()
        {
            try
            {
                // Nothing is sent when all three toggles match the snapshots. The finally block
                // still resets IsLoading on this early return.
                if(_currentIsOptinProfilage == ConsentementViewModel.IsOptinProfilageToggled  &&
                   _currentIsOptinMail      == NotificationsViewModel.IsOptinMailToggled      &&
                   _currentIsOptinSms       == NotificationsViewModel.IsOptinSmsToggled) return;
    
                IsLoading = true;
    
                var payload = new SetOptinPayload { OptinSms = NotificationsViewModel.IsOptinSmsToggled, OptinProfilage = ConsentementViewModel.IsOptinProfilageToggled, OptinMail = NotificationsViewModel.IsOptinMailToggled };
                
                var currentAccount = App.AppContext.CurrentAccount;
                // The account may not have Optins yet, so one is created before the three flags
                // are copied into it.
                if (currentAccount.Optins == null)
                    currentAccount.Optins = new PreferenceOptinsResponse();
                App.AppContext.CurrentAccount.Optins.IsOptinProfilage = ConsentementViewModel.IsOptinProfilageToggled;
                App.AppContext.CurrentAccount.Optins.IsOptinMail = NotificationsViewModel.IsOptinMailToggled;
                App.AppContext.CurrentAccount.Optins.IsOptinSms = NotificationsViewModel.IsOptinSmsToggled;

                // The payload carries the same three toggle values that were just copied into the
                // account.
                await DependencyService.Get<HttpService>()
                    .Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_PCE_SET_OPTIN, payload);
            }
            finally
            {
                IsLoading = false;
            }
        }
        
        void UpdateAutoStandBy()
        {
            // Called through OnAutoStandbyUpdatedAction, it writes the current toggle value under
            // the MISE_EN_VEILLE key.
            CacheService.Current.AddValueString(IsAutoStandbyToggledKey, SettingsViewModel.IsAutoStandbyToggled);
        }

    }
}
