/*
 * Composes the preferences screen from three child view models and keeps them in step with the
 * server. Loading runs cache first, then server, and each successful response goes through
 * SetTabs, which stores it as the baseline and copies its values into the children. When the page
 * disappears, auto-standby and then opt-ins are posted, each only if it differs from that
 * baseline. The auto-standby callback writes later user toggles to the local cache.
 */
using System.Threading.Tasks;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.Preferences
{
    public class PreferencesViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// This key is used both for the posted preference and for the local cache entry of
        /// auto-standby.
        /// </summary>
        internal const string IsAutoStandbyToggledKey = "MiseEnVeille";

        /// <summary>
        /// Last loaded response, used as the baseline for change detection. It stays null until a
        /// load succeeds, and while it is null nothing is posted on disappearing.
        /// </summary>
        private PreferencesResponse _initialPreferences;

        public SettingsViewModel SettingsViewModel { get; } = new SettingsViewModel();

        public NotificationsViewModel NotificationsViewModel { get; } = new NotificationsViewModel();

        public ConsentementViewModel ConsentementViewModel { get; } = new ConsentementViewModel();

        public PreferencesViewModel() : base(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Preferences) { }

        public override async Task<bool> LoadDataFromCache()
        {
            // A failed cache read leaves the children untouched and reports false.
            var preferencesResponse = await DependencyService.Get<CRCCacheService>().Get<PreferencesResponse>(ServiceDescriptor.GET_PREFERENCES, ViewModelCancellationToken, true);
            if (preferencesResponse.IsSuccessful is false)
            {
                return false;
            }

            SetTabs(preferencesResponse);
            return true;
        }

        public override async Task<bool> LoadDataFromServer()
        {
            var preferencesResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<PreferencesResponse>(ServiceDescriptor.GET_PREFERENCES, ViewModelCancellationToken);
            if (preferencesResponse.IsSuccessful is false)
            {
                // On failure the callback is still installed, so toggles made afterwards are
                // cached locally.
                SettingsViewModel.OnAutoStandbyUpdatedAction = () => UpdateCacheAutoStandBy();
                return false;
            }

            // The callback is cleared first so that applying the server value in SetTabs does not
            // write back to the cache. It is re-attached afterwards to catch user changes.
            SettingsViewModel.OnAutoStandbyUpdatedAction = null;
            SetTabs(preferencesResponse);
            SettingsViewModel.OnAutoStandbyUpdatedAction = () => UpdateCacheAutoStandBy();
            return true;
        }

        private void SetTabs(PreferencesResponse preferencesResponse)
        {
            // Notifications
            _initialPreferences = preferencesResponse;
            NotificationsViewModel.IsOptinCommunicationToggled = preferencesResponse.NotificationPreferences.HasOptinCommunication;
            NotificationsViewModel.IsOptinGamesToggled = preferencesResponse.NotificationPreferences.HasOptinGames;

            // Settings
            SettingsViewModel.IsAutoStandbyToggled = preferencesResponse.IsAutoStandByActivated;

            // Optins
            if (preferencesResponse.Optins != null)
            {
                ConsentementViewModel.IsOptinProfilageToggled = preferencesResponse.Optins.IsOptinProfilage;
                ConsentementViewModel.MobilePhoneNumber = preferencesResponse.Optins.MobilePhoneNumber;
                ConsentementViewModel.Email = preferencesResponse.Optins.Email;
                // A channel is enabled only when its contact is non-empty. For example, a null
                // email disables mail while a present phone number still enables SMS.
                ConsentementViewModel.IsOptinSmsEnabled = string.IsNullOrEmpty(preferencesResponse.Optins.MobilePhoneNumber) == false;
                ConsentementViewModel.IsOptinMailEnabled = string.IsNullOrEmpty(preferencesResponse.Optins.Email) == false;
                // The toggles are set after the contact fields, and their setters send analytics
                // only when the loaded value differs from the current one.
                ConsentementViewModel.IsOptinMailToggled = preferencesResponse.Optins.IsOptinMail;
                ConsentementViewModel.IsOptinSmsToggled = preferencesResponse.Optins.IsOptinSms;
            }
        }

        protected override async Task OnDisappearingAsync()
        {
            try
            {
                // Awaited in sequence, so if the auto-standby post throws, the opt-in post is
                // skipped. The finally block still clears IsLoading.
                await UpdateAutoStandByAsync();
                await UpdateOptInsAsync();
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task UpdateAutoStandByAsync()
        {
            if (_initialPreferences == null || _initialPreferences.IsAutoStandByActivated == SettingsViewModel.IsAutoStandbyToggled)
            {
                return;
            }
            var payload = new PreferenceKeyValueListUpdatePayload();
            // The bool is sent as lowercase text, so true becomes "true".
            payload.Settings.Add(new PreferenceKeyValue(IsAutoStandbyToggledKey, SettingsViewModel.IsAutoStandbyToggled.ToString().ToLower()));

            await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SET_PREFERENCES_KEYVALUE, payload);
        }

        private async Task UpdateOptInsAsync()
        {
            if (_initialPreferences?.Optins == null)
            {
                return;
            }

            // Posts only if at least one of the three toggles differs from the baseline; the
            // contact fields are not compared.
            if (_initialPreferences.Optins.IsOptinProfilage == ConsentementViewModel.IsOptinProfilageToggled
                && _initialPreferences.Optins.IsOptinMail == ConsentementViewModel.IsOptinMailToggled
                && _initialPreferences.Optins.IsOptinSms == ConsentementViewModel.IsOptinSmsToggled)
            {
                return;
            }

            IsLoading = true;

            Business.Models.PCE.SetOptinPayload payload = new Business.Models.PCE.SetOptinPayload
            {
                OptinSms = ConsentementViewModel.IsOptinSmsToggled,
                OptinProfilage = ConsentementViewModel.IsOptinProfilageToggled,
                OptinMail = ConsentementViewModel.IsOptinMailToggled,
                
            };

            Business.Models.Referentials.ReferentialClient account = AppContext.Context.CurrentAccount;
            // The account's opt-ins are created if absent and updated before the post, so the
            // in-memory account holds the new choice whatever the request returns.
            account.Optins ??= new Business.Models.Preferences.PreferenceOptinsResponse();
            AppContext.Context.CurrentAccount.Optins.IsOptinProfilage = ConsentementViewModel.IsOptinProfilageToggled;
            AppContext.Context.CurrentAccount.Optins.IsOptinMail = ConsentementViewModel.IsOptinMailToggled;
            AppContext.Context.CurrentAccount.Optins.IsOptinSms = ConsentementViewModel.IsOptinSmsToggled;

            await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_PCE_SET_OPTIN, payload);
        }

        private void UpdateCacheAutoStandBy()
        {
            CacheService.Current.AddValueString(IsAutoStandbyToggledKey, SettingsViewModel.IsAutoStandbyToggled);
        }

    }
}
