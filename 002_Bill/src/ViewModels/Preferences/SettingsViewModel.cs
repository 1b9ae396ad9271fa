/*
 * Backs the settings tab: the auto-standby toggle, notification and location permission status, a
 * support version line and developer actions. On appearing it subscribes to BackFromBackground,
 * fetches the server version to build AppVersionLong, and reads the location permission. Returning
 * from background re-raises IsNotificationEnabled and rechecks location, and disappearing
 * unsubscribes. IsAutoStandbyToggled calls OnAutoStandbyUpdatedAction, which PreferencesViewModel
 * assigns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using OneTrust;
using Task = System.Threading.Tasks.Task;

namespace Bill.ViewModels.Preferences
{
    public class SettingsViewModel : PageViewModelBase
    {
        private readonly DeviceInfoService _deviceInfoService = DependencyService.Get<DeviceInfoService>();
        private string _appVersionLong;
        private bool _isAutoStandbyToggled;
        private bool _isGeolocEnabled;

        /// <summary>
        /// Invoked only when the toggle value changes; while it is null, a change has no side
        /// effect.
        /// </summary>
        internal Action OnAutoStandbyUpdatedAction { get; set; }

        public bool IsAutoStandbyToggled
        {
            get => _isAutoStandbyToggled;
            set
            {
                if(SetDataBoundProperty(ref _isAutoStandbyToggled, value))
                    OnAutoStandbyUpdatedAction?.Invoke();
            }
        }

        public string AppVersionLong
        {
            get => _appVersionLong;
            set => SetDataBoundProperty(ref _appVersionLong, value);
        }

        /// <summary>
        /// Computed on every read, so the binding refreshes only when PropertyChanged is raised for
        /// it, as UpdateFromBackground does.
        /// </summary>
        public bool IsNotificationEnabled => DependencyService.Get<INotificationConfiguration>().IsNotificationEnabled();

        public bool IsGeolocEnabled
        {
            get => _isGeolocEnabled;
            set => SetDataBoundProperty(ref _isGeolocEnabled, value);
        }

        /// <summary>
        /// Read from the device service on each access, with no change notification.
        /// </summary>
        public bool IsDevSectionVisible => DependencyService.Get<DeviceInfoService>().IsGalmetroDevice();

        // Command
        public Command GoToOSSettingsCommand => new Command(GoToOSSettings);
        /// <summary>
        /// Each get of these command properties builds a new command instance.
        /// </summary>
        public CommandAsync GoToOneTrustPreferencesCommand => new CommandAsync(GoToOneTrustPreferencesAsync);
        public CommandAsync ClearCacheCommand => new CommandAsync(ClearCacheAsync);
        public CommandAsync SendTokenCommand => new CommandAsync(SendTokenAsync);
        public Command ShowInstallationIdCommand => new Command(ShowInstallationId);
        public CommandAsync ReinitializeAvantagesNewIndicatorCommand => new CommandAsync(ReinitializeAvantagesNewIndicatorAsync);

        public Command DisableWebViewCacheCommand => new Command(DisableWebViewCache);

        public SettingsViewModel() : base(StatisticsInfo.Modules.None) { }

        public override async Task OnAppearingAsync()
        {
            // Unsubscribing first keeps a single handler attached when the page appears more than
            // once.
            AppContext.Context.BackFromBackground -= UpdateFromBackground;
            AppContext.Context.BackFromBackground += UpdateFromBackground;
            var serverVersionResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<ServerVersionResponse>(ServiceDescriptor.GET_VERSION_SERVEUR, ViewModelCancellationToken);
            // If the version fetch fails, AppVersionLong keeps its previous value.
            if(serverVersionResponse.IsSuccessful)
                UpdateAppVersionLong(serverVersionResponse.Version);

            await CheckGeolocPermissionAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppContext.Context.BackFromBackground -= UpdateFromBackground;
        }

        private void UpdateAppVersionLong(string serverVersion)
        {
            // set the first 8 caractères of deviceId
            var deviceId = _deviceInfoService.GetDeviceId().Substring(0, 8);
            
            var textInfoUser = "";
            // Wi-Fi takes precedence: with both profiles active the suffix is "-W", and with
            // neither, no suffix is added. For example, an id prefix "ab12cd34" on Wi-Fi gives
            // "ab12cd34-W".
            textInfoUser += deviceId;
            // Network type
            if (Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                textInfoUser += "-" + "W";
            else if (Connectivity.ConnectionProfiles.Contains(ConnectionProfile.Cellular))
                textInfoUser += "-" + "M";

            // The resulting shape is: Support : Version, app version, version code in parentheses,
            // server version, then the id prefix with its network suffix.
            AppVersionLong = $"Support : Version {_deviceInfoService.GetAppVersion()} ({_deviceInfoService.GetAppVersionCode()}) {serverVersion} {textInfoUser}";
        }

        private async Task CheckGeolocPermissionAsync()
        {
            // The permission check runs on the main thread, and the result is true only for
            // Granted.
            bool isGeolocEnabled = await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var accessGeolocStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                return accessGeolocStatus == PermissionStatus.Granted;
            });

            IsGeolocEnabled = isGeolocEnabled;
        }

        private void UpdateFromBackground(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsNotificationEnabled));
            // Started without being awaited, since the event handler is synchronous.
            CheckGeolocPermissionAsync().FireAndForget();
        }

        private async Task ClearCacheAsync()
        {
            // Order matters: logout data is cleared, shortcuts are reset, the OneTrustBuilder
            // cache is removed, then the whole cache goes with no exceptions. The confirmation
            // comes last, and only an accepting answer leads to onboarding.
            await AppContext.Context.ClearDataOnLogoutAsync();
            Business.Utils.Helpers.ShortcutHelper.SetShortcuts();
            OneTrustBuilder.Instance.RemoveCache();
            await CacheService.Current.ClearCacheAsync(listExceptions: null, clearAll: true);
            MessageHelper.DisplayConfirmation("Vider le cache", "Le cache a été vidé.",
                response =>
                {
                    if (response)
                    {
                        NavigationService.DisplayOnBoarding();
                    }
                });
        }

        private Task SendTokenAsync()
        {
            try
            {
                // The compose task is returned directly. Exceptions thrown synchronously by
                // ComposeAsync are logged and turned into a completed task, but the returned task
                // is not awaited here.
                return Email.ComposeAsync(new EmailMessage
                {
                    Subject = "Dev Debug - Ixnelia Token",
                    Body = $"Token de l'application Ixnelia: {AppContext.Context.Token}",
                });
            }
            catch (FeatureNotSupportedException)
            {
                Logger.WriteLog("Email not supported on this device");
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                Logger.WriteLog("An unknown error occured while sending an Email " + e);
                return Task.CompletedTask;
            }
        }

        private void ShowInstallationId()
        {
            string mailMessage = DependencyService.Get<BatchProxyService>().InstalationId;
            // A null id is shown as an empty message.
            MessageHelper.DisplayInformation("Batch", mailMessage ?? "");
            Logger.WriteLog(mailMessage);
        }

        private async Task ReinitializeAvantagesNewIndicatorAsync()
        {
            // Removes three fixed cache keys, one after another.
            await CacheService.Current.DeleteDataAsync("AvantagesActivableAlreadyShownIdListKey");
            await CacheService.Current.DeleteDataAsync("AvantagesActivatedAlreadyShownIdListKey");
            await CacheService.Current.DeleteDataAsync("NewAvantagesDisplayBypassListKey");
        }

        private static void GoToOSSettings()
        {
            DependencyService.Get<INotificationConfiguration>().GoToSetting();
        }

        private Task GoToOneTrustPreferencesAsync()
        {
            return OneTrustBuilder.Instance.ShowMesConsentementsPage();
        }

        private void DisableWebViewCache()
        {
            // This only sets a flag on the app context; nothing in this class sets it back to
            // true.
            AppContext.Context.IsWebViewCacheEnabled = false;
        }
    }
}
