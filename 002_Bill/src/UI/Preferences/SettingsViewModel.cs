/*
 * Backs a settings page: it shows an app/server/device version line, notification and location
 * permission state, and actions for OS settings, consent preferences, cache clearing and developer
 * diagnostics. On appearing it subscribes to the app's return-from-background event and fetches
 * the server version to build the version line. It then reads the location permission. While the
 * page is visible, each return from background re-reads notification and location state, and
 * disappearing unsubscribes. The bindable commands wrap private methods, and several of these
 * resolve platform services through DependencyService on every call.
 */
using Bill.Services.Abstract;
using System.Threading.Tasks;
using Xamarin.Forms;
using System;
using Xamarin.Essentials;
using Bill.Core;
using OneTrust;
using Bill.Services.DeviceInfo;
using System.Linq;
using Bill.Models.Services;
using Bill.Models.Preferences;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;

namespace Bill.UI.Preferences
{
    /// <summary>
    /// Settings view model
    /// </summary>
    public class SettingsViewModel : PageViewModelBase
    {
        #region attributs

        /// <summary>
        /// Resolved once when the view model is built; it supplies the device id, the app version
        /// and code, and the check that decides dev-section visibility.
        /// </summary>
        private readonly DeviceInfoService _deviceInfoService = DependencyService.Get<DeviceInfoService>();

        /// <summary>
        /// version long
        /// </summary>
        string _appVersionLong;

        /// <summary>
        /// la valeur du toggle auto standby
        /// </summary>
        private bool _isAutoStandbyToggled;
        /// <summary>
        /// Refreshed from the location permission status on appearing and after each return from
        /// background, not by the user directly.
        /// </summary>
        private bool _isGeolocEnabled;

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public SettingsViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        { }

        #endregion

        #region interfaces

        /// <summary>
        /// Invoked only when IsAutoStandbyToggled really changes; assigning the value it already
        /// holds does not fire it.
        /// </summary>
        internal Action OnAutoStandbyUpdatedAction { get; set; }

        /// <summary>
        /// Verifier si l'auto standby est active
        /// </summary>
        public bool IsAutoStandbyToggled
        {
            get
            {
                return this._isAutoStandbyToggled;
            }

            set
            {
                // The flag returned by SetDataBoundProperty gates the callback, so re-setting the
                // same value does nothing beyond the setter call.
                bool hasChanged = SetDataBoundProperty(ref this._isAutoStandbyToggled, value);

                if (hasChanged)
                {
                    OnAutoStandbyUpdatedAction?.Invoke();
                }
            }
        }

        /// <summary>
        /// Version long
        /// </summary>
        public string AppVersionLong
        {
            get { return this._appVersionLong; }
            set { SetDataBoundProperty(ref this._appVersionLong, value); }
        }

        /// <summary>
        /// Indique si l'utilisateur a activé les notifications
        /// </summary>
        public bool IsNotificationEnabled => DependencyService.Get<INotificationConfiguration>().IsNotificationEnabled();

        /// <summary>
        /// Indique si l'utilisateur a activé la localisation
        /// </summary>
        public bool IsGeolocEnabled
        {
            get { return this._isGeolocEnabled; }
            set { SetDataBoundProperty(ref this._isGeolocEnabled, value); }
        }

        /// <summary>
        /// Indique si la section "Dev" doit être visible ou non
        /// </summary>
        public bool IsDevSectionVisible => _deviceInfoService.IsGalmetroDevice();

        #endregion


        #region commmandes

        /// <summary>
        /// Command vers les paramètres de l'appareil
        /// </summary>
        public Command GoToOSSettingsCommand => new Command(GoToOSSettings);

        /// <summary>
        /// Command vers les paramètres OneTrust
        /// </summary>
        public CommandAsync GoToOneTrustPreferencesCommand => new CommandAsync(GoToOneTrustPreferencesAsync);

        /// <summary>
        /// Command permettant de vider le cache
        /// </summary>
        public CommandAsync ClearCacheCommand => new CommandAsync(ClearCacheAsync);

        /// <summary>
        /// Command pour envoyer le code au développeur
        /// </summary>
        public CommandAsync SendTokenCommand => new CommandAsync(SendTokenAsync);

        /// <summary>
        /// Command pour afficher l'identifiant technique
        /// </summary>
        public Command ShowInstallationIdCommand => new Command(ShowInstallationId);

        /// <summary>
        /// Command pour réinitialiser l'indicateur nouveau sur l'onglet Avantages
        /// </summary>
        public CommandAsync ReinitializeAvantagesNewIndicatorCommand => new CommandAsync(ReinitializeAvantagesNewIndicatorAsync);

        #endregion

        #region methode privees

        /// <summary>
        /// Redefinition de la methode OnAppearingAsync
        /// </summary>
        /// <returns></returns>
        public override async Task OnAppearingAsync()
        {
            // Removing before adding keeps a single subscription across repeated appearances;
            // without it, each appearance would add another handler and every return from
            // background would refresh several times.
            App.AppContext.BackFromBackground -= UpdateFromBackground;
            App.AppContext.BackFromBackground += UpdateFromBackground;

            // Récupération de la version serveur
            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<ServerVersionResponse>(
                ServiceDescriptor.GET_VERSION_SERVEUR, ViewModelCancellationToken);

            // If the fetch fails, AppVersionLong keeps its previous value (null on the first
            // appearance), and the location check below still runs.
            if (response.IsSuccessful)
            {
                UpdateAppVersionLong(response.Version);
            }

            await CheckGeolocPermissionAsync();
        }

        /// <summary>
        /// Redefinition do methode OnDisappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detached so returns from background no longer refresh a page that is not shown.
            App.AppContext.BackFromBackground -= UpdateFromBackground;
        }

        private void UpdateAppVersionLong(string serverVersion)
        {
            // Id appareil
            string versionLong = "";
            // Keeps the first 8 characters of the device id. WiFi takes precedence, so with both
            // WiFi and cellular the suffix is "-W". With neither, no suffix is added. Example: id
            // "abcdef1234..." on WiFi gives "abcdef12-W".
            versionLong += _deviceInfoService.GetDeviceId().Substring(0, 8);

            // Info répérage en ligne (wifi ou data)
            if (Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
            {
                versionLong += "-W";
            }
            else if (Connectivity.ConnectionProfiles.Contains(ConnectionProfile.Cellular))
            {
                versionLong += "-M";
            }

            // Example: app version 1.2.3, code 45, server version "S7" and "abcdef12-W" give
            // "Support : Version 1.2.3 (45) S7 abcdef12-W".
            AppVersionLong = $"Support : Version {_deviceInfoService.GetAppVersion()} " +
                             $"({_deviceInfoService.GetAppVersionCode()}) {serverVersion} {versionLong}";
        }

        private async Task CheckGeolocPermissionAsync()
        {
            // The status query runs on the main thread. Only Granted counts as enabled; any other
            // status yields false.
            bool hasLocationPermission = await MainThread.InvokeOnMainThreadAsync(async () =>
                await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() == PermissionStatus.Granted);

            IsGeolocEnabled = hasLocationPermission;
        }

        private void UpdateFromBackground(object sender, EventArgs e)
        {
            // IsNotificationEnabled is computed on each read and has no backing field, so raising
            // the change makes bindings re-query it after the user may have changed OS settings.
            OnPropertyChanged(nameof(IsNotificationEnabled));
            // Not awaited because this event handler is synchronous; IsGeolocEnabled updates when
            // the check completes.
            CheckGeolocPermissionAsync().FireAndForget();
        }

        /// <summary>
        /// The app data, the OneTrust cache and the image cache are cleared one after another
        /// before the confirmation dialog is shown.
        /// </summary>
        private async Task ClearCacheAsync()
        {
            // Clear cache Bill
            await App.AppContext.ClearDataOnLogoutAsync();

            // Clear cache OneTrust
            OneTrustBuilder.Instance.RemoveCache();

            // Clear cache FFImageLoading
            await CacheService.Current.ClearCacheAsync();

            MessageHelper.DisplayConfirmation("Vider le cache", "Le cache a été vidé.", (response) =>
            {
                // Only an explicit true answer terminates the app; any other answer leaves it
                // running with the cleared caches.
                if (response == true)
                {
                    DependencyService.Get<IDeviceInfo>().KillApp();
                }
            });
        }

        private Task SendTokenAsync()
        {
            // Only exceptions thrown before Email.ComposeAsync returns its task are caught here;
            // they are logged and a completed task is returned, so the command finishes normally.
            try
            {
                // The body embeds the current application token from the app context.
                EmailMessage message = new EmailMessage
                {
                    Subject = "Dev Debug - Ixnelia Token",
                    Body = $"Token de l'application Ixnelia: {App.AppContext.Token}"
                };

                return Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                Logger.WriteLog("Email not supported on this device");
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                Logger.WriteLog($"An unknown error occured while sending an Email {ex}");
                return Task.CompletedTask;
            }
        }

        private void ShowInstallationId()
        {
            string installationId = DependencyService.Get<BatchProxyService>().InstalationId;
            // A null installation id is shown as an empty message, while the raw value is passed
            // to the log.
            MessageHelper.DisplayInformation("Batch", installationId ?? "");
            Logger.WriteLog(installationId);
        }

        private async Task ReinitializeAvantagesNewIndicatorAsync()
        {
            // Removes three cached entries one at a time, by these exact key strings; a key
            // spelled differently here would leave its entry in place.
            await CacheService.Current.DeleteDataAsync("AvantagesActivableAlreadyShownIdListKey");
            await CacheService.Current.DeleteDataAsync("AvantagesActivatedAlreadyShownIdListKey");
            await CacheService.Current.DeleteDataAsync("NewAvantagesDisplayBypassListKey");
        }

        private void GoToOSSettings()
        {
            // Opening the OS settings is left to the platform notification configuration service.
            DependencyService.Get<INotificationConfiguration>().GoToOSSettings();
        }

        private Task GoToOneTrustPreferencesAsync()
        {
            // The consent page task is returned without awaiting, so the command completes when
            // that task does.
            return OneTrustBuilder.Instance.ShowMesConsentementsPage();
        }

        #endregion
    }
}
