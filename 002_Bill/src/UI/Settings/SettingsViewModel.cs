/*
 * Drives the settings screen: it loads notification opt-ins, the auto-standby flag and a support
 * URL, and exposes commands for cache clearing, legal pages, consent preferences, the tutorial and
 * fidelity card removal. The constructor reads cached values through LoadAsync(false), which runs
 * synchronously because that branch awaits nothing. Each OnAppearingAsync builds the version line,
 * rechecks location permission and, when online, reloads from the server through LoadAsync(true).
 * Notification setters report opt-ins to analytics and re-register with the notification service
 * only after a server load has enabled the toggle. Removing the card posts to the account endpoint
 * and, on success, clears the account and returns to the home tab.
 */
using Bill.Core;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Models.Referentials;
using Bill.Models.Services;
using Bill.Models.Settings;
using Bill.Services;
using Bill.Services.Abstract;
using Bill.Services.DeviceInfo;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.AlloTormelia;
using Bill.UI.CGU;
using Bill.UI.Compte.Profile;
using Bill.UI.Compte.ResetPassword;
using Bill.UI.TabControl;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using OneTrust;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Bill.Controls.PopUp.OnTheFlyNotificationPopUp;
using static Bill.Models.Services.ServiceDescriptor;
using static Bill.Services.BatchProxyService;
using static Bill.UI.CGU.TermsAndCondtionsViewModel;
namespace Bill.UI.Settings
{
    public class SettingsViewModel : PageViewModelBase
    {
        /// <summary>
        /// Resolved first in the constructor, because LoadAsync(false) runs there and the
        /// notification setters it calls use this service.
        /// </summary>
        private readonly IFirebaseAnalyticsService _firebaseStatisticService;
        private AccountPersonalData _compte;
        private string _alloTormeliaUrl;

        /// <summary>
        /// AUTOSTANDBY is only a local cache key, while the other two are matched against the keys
        /// of the server settings list in LoadAsync(true).
        /// </summary>
        public const string AUTOSTANDBY = "MISE_EN_VEILLE";
        public const string PROMOOFFERSNOTIFICATIONS = "NOTIFICATION_PROMO";
        public const string GAMESNOTIFICATIONS = "NOTIFICATION_JEU";

        private bool _isGeolocEnabled;
        private bool _autoStandby;
        private bool _isNotificationToogleEnabled;
        private bool _promoOffersNotifications;
        private bool _gamesNotifications;
        private bool _isAccountLoaded;
        private bool _isDeletingCard;
        private bool _showDevSection;
        private bool _showFidelityCardSection;
        private string _appVersionLong;
        private string _serveurVersion;

        /// <summary>
        /// Each of these expression-bodied properties builds a new command object every time it is
        /// read.
        /// </summary>
        public CommandAsync DeleteFidelityCardCommand => new CommandAsync(DeleteFidelityCard);


        public Command OpenAlloTormeliaCommand => new Command(OpenAlloTormelia);
        public Command OpenTermsAndConditionsCommand => new Command(OpenTermsAndConditions);
        public Command OpenTutorialCommand => new Command(OpenTutorial);
        public Command OpenSettingsCommand => new Command(OpenSettings);
        public Command OpenArticle5Command => new Command(OpenArticle5);
        public CommandAsync GoToOneTrustPreferencesCommand => new CommandAsync(GoToOneTrustPreferencesAsync);
        public Command ShowInstallationIdCommand => new Command(ShowInstallationId);
        public Command EditSecretCodeFidCardCommand => new Command(EditFidelityCard);

        /// <summary>
        /// Queried from the platform service on every read, with no backing field, so bindings
        /// refresh only when UpdateFromBackground raises the change.
        /// </summary>
        public bool IsNotificationEnabled => DependencyService.Get<INotificationConfiguration>().IsNotificationEnabled();

        public bool IsGeolocEnabled
        {
            get => _isGeolocEnabled;
            set => SetDataBoundProperty(ref _isGeolocEnabled, value);
        }

        public bool AutoStandby
        {
            get => _autoStandby;
            set
            {
                // Persisted only when SetDataBoundProperty reports a change; LoadAsync(false)
                // reads it back with Convert.ToBoolean.
                if (SetDataBoundProperty(ref _autoStandby, value))
                    CacheService.Current.AddValueString(AUTOSTANDBY, value);
            }
        }

        public bool IsNotificationToogleEnabled
        {
            get => _isNotificationToogleEnabled;
            set => SetDataBoundProperty(ref _isNotificationToogleEnabled, value);
        }
        public bool PromoOffersNotifications
        {
            get => _promoOffersNotifications;
            set
            {
                // The analytics property is sent as "1" or "0" on every change, but registration
                // also needs IsNotificationToogleEnabled, so values assigned during the cache load
                // or the first server load are not echoed back as registrations.
                if (SetDataBoundProperty(ref _promoOffersNotifications, value))
                {
                    _firebaseStatisticService.SetUserProperties("optin_offer", value ? "1" : "0");
                    if (IsNotificationToogleEnabled)
                        DependencyService.Get<NotificationService>().RegisterNotificationAsync(NotificationRegisterOrigin.Bons, _promoOffersNotifications);
                }
            }
        }
        public bool GamesNotifications
        {
            get => _gamesNotifications;
            set
            {

                // Same flow as the promo setter, but it registers under the Weko origin.
                if (SetDataBoundProperty(ref _gamesNotifications, value))
                {
                    _firebaseStatisticService.SetUserProperties("optin_games", value ? "1" : "0");
                    if (IsNotificationToogleEnabled)
                        DependencyService.Get<NotificationService>().RegisterNotificationAsync(NotificationRegisterOrigin.Weko, _gamesNotifications);
                }
            }
        }
        public Command ClearCacheCommand => new Command(async () => await ClearCacheAsync());
        public Command SendTokenCommand => new Command(async () => await SendTokenAsync());

        public bool IsAccountLoaded
        {
            get => _isAccountLoaded;
            set => SetDataBoundProperty(ref _isAccountLoaded, value);
        }
        public bool IsDeletingCard
        {
            get => _isDeletingCard;
            set => SetDataBoundProperty(ref _isDeletingCard, value);
        }

        public bool ShowDevSection
        {
            get => _showDevSection;
            set => SetDataBoundProperty(ref _showDevSection, value);
        }
        public bool ShowFidelityCardSection
        {
            get => _showFidelityCardSection;
            set => SetDataBoundProperty(ref _showFidelityCardSection, value);
        }

        public AccountPersonalData Compte
        {
            get => _compte;
            set
            {
                // IsAccountLoaded is never reset to false here, and a non-null account with an
                // empty card number leaves ShowFidelityCardSection as it was; only a null account
                // hides the section.
                SetDataBoundProperty(ref _compte, value);
                if (_compte != null)
                {
                    IsAccountLoaded = true;
                    if (!string.IsNullOrEmpty(App.AppContext.FidelityCardNumber))
                        ShowFidelityCardSection = true;
                }
                else
                {
                    ShowFidelityCardSection = false;
                }

            }
        }

        public string AppVersionLong
        {
            get => _appVersionLong;
            private set => SetDataBoundProperty(ref _appVersionLong, value);
        }
        public string ServeurVersion
        {
            get => _serveurVersion;
            private set => SetDataBoundProperty(ref _serveurVersion, value);
        }

        /// <summary>
        /// Clears the current account, the consent cache and the general cache in that order, then
        /// asks whether to kill the app; if the user declines, the app keeps running on emptied
        /// caches.
        /// </summary>
        private async Task ClearCacheAsync()
        {
            IsLoaded = false;
            IsLoading = true;
            await App.AppContext.ClearCurrentAccountAsync();
            OneTrustBuilder.Instance.RemoveCache();
            await CacheService.Current.ClearCacheAsync(null, true);
            MessageHelper.DisplayConfirmation("Vider le cache",
                    "Le cache a été vidé.",
                    (response) =>
                    {
                        if (response)
                            DependencyService.Get<IDeviceInfo>()
                                .KillApp();
                    });
        }

        private Task SendTokenAsync()
        {
            // FeatureNotSupportedException and other exceptions thrown while starting the compose
            // call are logged, and a completed task is returned instead.
            try
            {
                return Xamarin.Essentials.Email.ComposeAsync(new EmailMessage { Subject = "Dev Debug - Ixnelia Token", Body = $"Token de l'application Ixnelia: {App.AppContext.Token}" });
            }
            catch (FeatureNotSupportedException)
            {
                Logger.WriteLog("Email not supported on this device");
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                Logger.WriteLog("An unknown error occured while sending an Email " + ex);
                return Task.CompletedTask;
            }
        }

        public SettingsViewModel() : base(StatisticsInfo.Modules.Settings, TrackView.None)
        {
            _firebaseStatisticService = DependencyService.Get<IFirebaseAnalyticsService>();

            Compte = App.AppContext.CurrentAccount;

            // The dev section (cache clearing, token mail, installation id) is shown only when
            // this device check returns true.
            ShowDevSection = DependencyService.Get<DeviceInfoService>().IsGalmetroDevice();

            // With forceServer false, LoadAsync finishes synchronously, so cached toggles are set
            // before the constructor returns.
            if (!IsLoaded)
                LoadAsync(false).FireAndForget();
        }

        private void OpenSettings()
        {
            DependencyService.Get<INotificationConfiguration>().GoToSetting();
        }
        public override async Task OnAppearingAsync()
        {
            DeviceInfoService deviceInfo = DependencyService.Get<DeviceInfoService>();
            var deviceAndConnectInfo = "";

            // Builds a short device tag from the first 8 characters of the device id plus a
            // connection suffix: an id starting "abcd1234" on Wi-Fi gives "abcd1234-W". On
            // cellular only it gives "abcd1234-M", and with neither profile the tag gets no
            // suffix.
            deviceAndConnectInfo += deviceInfo.GetDeviceId().Substring(0, 8);
            if (Connectivity.ConnectionProfiles.Contains(Xamarin.Essentials.ConnectionProfile.WiFi))
                deviceAndConnectInfo += "-W";
            else if (Connectivity.ConnectionProfiles.Contains(Xamarin.Essentials.ConnectionProfile.Cellular))
                deviceAndConnectInfo += "-M";

            // Unsubscribing before subscribing keeps a single handler when the page appears
            // several times.
            App.AppContext.BackFromBackground -= UpdateFromBackground;
            App.AppContext.BackFromBackground += UpdateFromBackground;

            var serveurVersion = await DependencyService.Get<CRCCacheService>().Get<string>(GET_VERSION_SERVEUR);
            // For example, app version 2.1, code 40, server version "s1" and tag "abcd1234-W" give
            // "Version 2.1 (40) s1 abcd1234-W".
            AppVersionLong = $"Version {deviceInfo.GetAppVersion()} ({deviceInfo.GetAppVersionCode()}) {serveurVersion} {deviceAndConnectInfo}";

            await CheckGeolocPermission();
            // Without a connection the page keeps the values read from the cache in the
            // constructor.
            if (IsNetworkConnected)
                await LoadAsync(true);
        }

        private void UpdateFromBackground(object sender, EventArgs e)
        {
            // Notification and location permissions can change while the app is in the background,
            // so both are re-read on return.
            OnPropertyChanged(nameof(IsNotificationEnabled));
            CheckGeolocPermission().FireAndForget();
        }

        public async Task LoadAsync(bool forceServer)
        {

            // Server path: only the two known keys in MSettings are applied, and unknown keys are
            // ignored. A null result or null MSettings leaves the toggles untouched, and the
            // support URL is replaced only when the server sends one.
            if (forceServer)
            {
                IsLoading = true;
                var results = await DependencyService.Get<CRCCacheService>().FetchAsync<Bill.Models.Settings.Settings>(GET_SETTINGS);
                if (results?.MSettings != null)
                {
                    foreach(var item in results.MSettings)
                    {
                        switch (item.Key)
                        {
                            case PROMOOFFERSNOTIFICATIONS:
                                PromoOffersNotifications= Convert.ToBoolean(item.Value);
                                break;
                            case GAMESNOTIFICATIONS:
                                GamesNotifications = Convert.ToBoolean(item.Value);
                                break;
                        }
                    }
                }
                if (results?.AlloTormeliaURL != null)
                    _alloTormeliaUrl = results.AlloTormeliaURL;
                IsLoading = false;
            }
            else
            {
                // Cache path: the games value is read from the Grattage key first and falls back
                // to the Weko key. Any key that comes back null becomes false through
                // Convert.ToBoolean.
                string gameNotif = CacheService.Current.GetStringValueIfExist("AcceptNotification" + NotificationRegisterOrigin.Grattage.ToString());
                if (gameNotif == null)
                    gameNotif = CacheService.Current.GetStringValueIfExist("AcceptNotification" + NotificationRegisterOrigin.Weko.ToString());
                GamesNotifications = Convert.ToBoolean(gameNotif);
                string promoNotif = CacheService.Current.GetStringValueIfExist("AcceptNotification" + NotificationRegisterOrigin.Bons.ToString());
                PromoOffersNotifications = Convert.ToBoolean(promoNotif);

                var autostandby = CacheService.Current.GetStringValueIfExist(AUTOSTANDBY);
                AutoStandby = Convert.ToBoolean(autostandby);
            }
            // The toggle is enabled only after a server load, which is what lets later user
            // changes reach the notification service.
            if (forceServer) IsNotificationToogleEnabled = true;
            IsLoaded = true;
        }

        private async Task DeleteFidelityCard()
        {
            // Asks for confirmation first, then refuses to proceed offline with an error popup.
            bool response = await Application.Current.MainPage.DisplayAlert(TextResources.Reglages_PopUp_SupprimerTitre, TextResources.Reglages_PopUp_SupprimerDescription, TextResources.Reglages_PopUp_SupprimerOui, TextResources.Reglages_PopUp_SupprimerAnnuler);
            if (response)
            {
                if (!IsNetworkConnected)
                {
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Desole, TextResources.Commun_PasDeConnexion_Description);
                    return;
                }
                await DeleteFidelityCardAsync();
            }
        }
        private async Task DeleteFidelityCardAsync()
        {
            // The busy flag is set on the UI thread; the second assignment, made after the
            // request, clears it on both success and failure.
            ThreadHelper.InvokeOnUIThread(() => IsDeletingCard = true);

            // The payload carries referentials refreshed as for a logout, which are then merged
            // with the response data on success.
            RemoveFidelityCardPayload request = new RemoveFidelityCardPayload
            {
                Referentials = ReferentialList.RefreshReferentialsForLogout()
            };
            RemoveFidelityCardResponse response = await DependencyService.Get<HttpService>().Post<RemoveFidelityCardResponse>(MON_COMPTE_SUPPRIMER_CARTE, request);
            if (response != null && response.IsSuccessfull())
            {
                await ReferentialsUtils.UpdateReferentials(request.Referentials, response.Data);

                // Clearing Compte hides the fidelity card section through its setter before
                // services are cleared and the analytics card id is blanked.
                Compte = null;
                await App.AppContext.ClearServicesOnLogoutAsync();
                _firebaseStatisticService.SetUserProperties("user_card_id", string.Empty);

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // Tab change message and view replacement run together on the UI thread so the
                    // tab bar and content both move to the home tab.
                    Messenger.Default.Send(new Core.Messages.Msg.CurrentTabPageChangedMsg { Tab = Tabs.Accueil });
                    NavigationService.ReplaceViewFromTabControl(Tabs.Accueil);
                });
            }
            ThreadHelper.InvokeOnUIThread(() => IsDeletingCard = false);
        }

        private void OpenAlloTormelia()
        {
            // _alloTormeliaUrl is set only by a server load, so it may still be null if the screen
            // is opened before one completes.
            AlloTormeliaDataViewModel alloTormeliaDataViewModel = new AlloTormeliaDataViewModel(url: _alloTormeliaUrl, webViewTitle: TextResources.Reglages_Support_AlloTormelia);
            NavigationService.PushViewFromTabControl(alloTormeliaDataViewModel);
        }

        private void OpenArticle5()
        {
            // Both legal pages share this view model; the "case" parameter selects Article_5 or
            // CGU_Home content.
            TermsAndCondtionsViewModel viewModel = new TermsAndCondtionsViewModel();
            viewModel.AddParameter("case", TermsCase.Article_5.ToString());
            NavigationService.PushModal(viewModel, forceDisplayAction: true);
        }

        private void OpenTermsAndConditions()
        {
            TermsAndCondtionsViewModel viewModel = new TermsAndCondtionsViewModel();
            viewModel.AddParameter("case", TermsCase.CGU_Home.ToString());
            NavigationService.PushModal(viewModel, forceDisplayAction: true);
        }

        private void OpenTutorial()
        {
            NavigationService.PushViewFromTabControl<TutorialViewModel>();
        }

        public async Task CheckGeolocPermission()
        {
            // The check runs on the main thread; any status other than Granted, such as Denied or
            // Unknown, counts as disabled.
            bool isGrantedGeoLoc =
                await MainThread.InvokeOnMainThreadAsync(async () => await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>()
                == PermissionStatus.Granted);
            IsGeolocEnabled = isGrantedGeoLoc;
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Detaching here pairs with the subscription in OnAppearingAsync, so a hidden page no
            // longer reacts to the app returning from background.
            App.AppContext.BackFromBackground -= UpdateFromBackground;
        }

        private void ShowInstallationId()
        {
            // The installation id is shown in a popup and also written to the log.
            var installId = DependencyService.Get<BatchProxyService>()
                            .InstalationId;

            MessageHelper.DisplayInformation("Batch",
                                              $"{installId}");
            Logger.WriteLog(installId);
        }

        private void EditFidelityCard()
        {
            // The reset page receives its target URL and title through the Url and Title
            // parameters.
            ResetPasswordFidelityCardViewModel viewModel = new ResetPasswordFidelityCardViewModel();
            viewModel.AddParameter("Url", "https://reset-code.example/demande");
            viewModel.AddParameter("Title", TextResources.CodeSecret_Modifier_Title);
            NavigationService.PushModal(viewModel, false, true);
        }

        private Task GoToOneTrustPreferencesAsync()
        {
            // Returns the consent page task directly so the async command awaits it.
            return OneTrustBuilder.Instance.ShowMesConsentementsPage();
        }
    }
}
