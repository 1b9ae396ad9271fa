/*
 * Holds the app's process-wide session state: the selected store and its identifiers, the
 * logged-in account, the auth token, the loyalty card number, service base URLs and consent flags.
 * It keeps these in step with secure storage and the CRC caches. The lazily created instance from
 * Context is meant to be constructed, then have InitializeAsync awaited, then Load called. Load
 * relies on the consent flags that InitializeAsync reads. Reload methods compare fresh cached data
 * with the current values and send an MvvmLight message only on a real change. Logout paths wipe
 * account-related cache entries and reset statistics, and foreground transitions are raised as
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models;
using Bill.Business.Models.Authentication;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill
{
    public class AppContext
    {
        /// <summary>
        /// Each semaphore starts with and allows a count of 1, so each acts as a process-wide
        /// mutual-exclusion lock; nothing in this class waits on them.
        /// </summary>
        public static readonly SemaphoreSlim AuthenticationSemaphore = new SemaphoreSlim(1, 1);
        public static readonly SemaphoreSlim DesyncSemaphore = new SemaphoreSlim(1, 1);
        public static readonly SemaphoreSlim ReplaceFidSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Null until Context is first read, which creates the instance and runs the constructor's
        /// storage purge.
        /// </summary>
        private static AppContext _context;
        /// <summary>
        /// Stays false until the first ReloadCurrentAccount gets through its try block; after that,
        /// any account change also resets statistics.
        /// </summary>
        bool _accountInitialized;
        /// <summary>
        /// Last service list pushed into ServiceDescriptor, kept so an identical list does not
        /// resend CurrentServiceBaseUrlUpdatedMsg.
        /// </summary>
        List<ListeServicesItem> _services;
        /// <summary>
        /// Consent flags default to false and are filled from the string cache only in
        /// InitializeAsync.
        /// </summary>
        bool _optinGame;
        bool _optinCom;
        /// <summary>
        /// Starts false, so setting IsInForeground to false before any true raises no event.
        /// </summary>
        bool _isInForeground;


        public static AppContext Context => _context ?? (_context = new AppContext());

        public AppContext()
        {
            // aucune version mobile en cache : on vide les données du stockage sécurisé
            // pour être sûr de ne pas utiliser de valeur provenant d'un ancien stockage
            if (CacheService.Current.GetMobileVersion() == null)
            {
                CacheService.Current.RemoveSecuredValueString("IdPdv");
                CacheService.Current.RemoveSecuredValueString("IdMagasin");
                CacheService.Current.RemoveSecuredValueString("FidelityCardNumber");
                CacheService.Current.RemoveSecuredValueString("Token");
            }
            // Runs on every construction, after any purge above.
            ConfigurationSettings.Init();
        }

        /// <summary>
        /// Wraps a storage failure in SetFidelityCardNumberAsync so the error report keeps the
        /// original exception as its inner exception.
        /// </summary>
        public class SetFidelityException : Exception
        {
            public SetFidelityException(string message, Exception innerException)
                : base(message, innerException)
            { }
        }

        public ReferentialMagasin CurrentMagasin
        {
            get;
            set;
        }

        public string CurrentMagasinStateText
        {
            get;
            set;
        }

        public string CurrentMagasinHoraire
        {
            get;
            set;
        }

        public bool CurrentMagasinIsOpenOrWillOpenToday
        {
            get;
            set;
        }

        /// <summary>
        /// Set back to default(DateTime) on every ReloadCurrentMagasin call, even when the store
        /// did not change.
        /// </summary>
        public DateTime CurrentHoraireComputed
        {
            get;
            set;
        }

        /// <summary>
        /// Set back to default(DateTime) in UpdateMagasin after a successful store change.
        /// </summary>
        public DateTime DateCarburant
        {
            get;
            set;
        }

        /// <summary>
        /// Read from secure storage in InitializeAsync; otherwise written only through
        /// SetFidelityCardNumberAsync, which mirrors it to storage.
        /// </summary>
        public string FidelityCardNumber
        {
            get;
            private set;
        }

        public ReferentialClient CurrentAccount
        {
            get;
            set;
        }

        /// <summary>
        /// Set true only at the end of InitializeAsync, so it stays false if any awaited step there
        /// throws.
        /// </summary>
        public bool IsInitialized
        {
            get;
            private set;
        }

        public bool IsWebViewCacheEnabled
        {
            get;
            set;
        } = true;

        public bool IsShowingFidelityCardNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Raises an event only on an actual change: false to true raises BackFromBackground, true
        /// to false raises GoToBackground, and assigning the current value does nothing. Handlers
        /// run synchronously on the caller's thread.
        /// </summary>
        public bool IsInForeground
        {
            get => _isInForeground;
            set
            {
                if (_isInForeground != value)
                {
                    _isInForeground = value;
                    if (_isInForeground)
                    {
                        BackFromBackground?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        GoToBackground?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool IsLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Loaded from secure storage in InitializeAsync and replaced through SetTokenAsync.
        /// </summary>
        public string Token
        {
            get;
            private set;
        }

        /// <summary>
        /// Comes either from the "IdPdv" storage key or from CurrentMagasin.Id after a cache
        /// reload.
        /// </summary>
        public string IdMagasin
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled only when "IdPdv" is absent but the older "IdMagasin" key exists; IdMagasin then
        /// stays null.
        /// </summary>
        internal string IdMagasinRetroCompat
        {
            get;
            private set;
        }

        public bool IsFirstLaunchAfterApplicationUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Without a current configuration it returns false and reads no storage. Otherwise it
        /// returns true if either store key is stored, and as a side effect fills IdMagasin or
        /// IdMagasinRetroCompat.
        /// </summary>
        public Task<bool> IsDataContextReadyAsync()
        {
            if (string.IsNullOrEmpty(ConfigurationSettings.CurrentConfig))
            {
                return Task.FromResult(false);
            }

            return LoadMagasinIdAsync();
        }

        /// <summary>
        /// Returns the message from ClearOldVersionData when the cached mobile version is
        /// inconsistent, otherwise null. Base URLs are reloaded with authIfNoData false, so
        /// start-up makes no authentication call. If the cache has no service list, the URLs stay
        /// as they were.
        /// </summary>
        public async Task<string> InitializeAsync()
        {
            string errorMessage = null;
            // Skips the storage read when IsDataContextReadyAsync already set IdMagasin; a
            // retro-compat-only result leaves it null, so the read runs again.
            if (IdMagasin == null)
            {
                await LoadMagasinIdAsync();
            }

            Token = await CacheService.Current.GetSecuredStringValueIfExist("Token");
            FidelityCardNumber = await CacheService.Current.GetSecuredStringValueIfExist("FidelityCardNumber");
            if (!CacheService.Current.CheckCacheMobileVersionConsistency())
            {
                errorMessage = await CacheService.Current.ClearOldVersionData();
                IsFirstLaunchAfterApplicationUpdate = true;
            }

            await ReloadServiceBaseUrls(false);
            await ReloadCurrentMagasin();
            await ReloadCurrentAccount();
            // The value is parsed with Convert.ToBoolean, which accepts "True"/"False" in any case
            // and throws FormatException for other text.
            var temp = CacheService.Current.GetStringValueIfExist("AcceptNotification" + NotificationRegisterOrigin.Bons);
            if (temp != null)
            {
                _optinCom = Convert.ToBoolean(temp);
            }
            // The game consent prefers the Grattage key and falls back to the Weko key only when
            // Grattage is absent.
            temp = CacheService.Current.GetStringValueIfExist("AcceptNotification" + NotificationRegisterOrigin.Grattage) ?? CacheService.Current.GetStringValueIfExist("AcceptNotification" + NotificationRegisterOrigin.Weko);
            if (temp != null)
            {
                _optinGame = Convert.ToBoolean(temp);
            }

            // Marketing consent is true if either the SMS or the mail opt-in is true; a null
            // account or null Optins counts as false.
            DependencyService.Get<FirebaseStatisticService>().InitUserPropertie(DependencyService.Get<DeviceInfoService>().GetDeviceId(), _optinCom,
                                                                                _optinGame, CurrentAccount?.Optins?.IsOptinSms == true ||
                                                                                CurrentAccount?.Optins?.IsOptinMail == true,
                                                                                CurrentAccount?.Optins?.IsOptinProfilage == true, FidelityCardNumber);
            DependencyService.Get<BrareRioService>().Initialize(ConfigurationSettings.GetBrarerioApiKeyByConfig());
            IsInitialized = true;
            return errorMessage;
        }

        /// <summary>
        /// Tries the newer "IdPdv" key first; only when it is missing does it fall back to the
        /// legacy key, which sets IdMagasinRetroCompat instead of IdMagasin.
        /// </summary>
        private async Task<bool> LoadMagasinIdAsync()
        {
            var storedIdPdv = await CacheService.Current.GetSecuredStringValueIfExist("IdPdv");
            if (storedIdPdv != null)
            {
                IdMagasin = storedIdPdv;
                return true;
            }
            else
            {
                return await LoadRetroCompatMagasinIdAsync();
            }
        }

        private async Task<bool> LoadRetroCompatMagasinIdAsync()
        {
            var storedIdMagasin = await CacheService.Current.GetSecuredStringValueIfExist("IdMagasin");
            if (storedIdMagasin != null)
            {
                IdMagasinRetroCompat = storedIdMagasin;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the consent flags as InitializeAsync left them; called earlier, both are still
        /// false. The memo list initialisation is started without being awaited, so IsLoaded
        /// becomes true before it finishes.
        /// </summary>
        public void Load()
        {
            DependencyService.Get<BatchProxyService>().SendOptinAndMobinaute(_optinGame, _optinCom);
            Task.Factory.StartNew(ListeMemoManager.Shared.InitializeAsync).FireAndForget();
            DependencyService.Get<PrivateDataTagService>().SendAllPrivateAnswerTag();
            IsLoaded = true;
        }

        /// <summary>
        /// "-1" marks that no store was loaded before. Example: first load gives A, previousId is
        /// "-1", so no message; a later reload gives B, A differs from B, so the message is sent;
        /// an empty cache makes CurrentMagasin null and leaves IdMagasin unchanged. Exceptions are
        /// logged and swallowed.
        /// </summary>
        public async Task ReloadCurrentMagasin()
        {
            try
            {
                var previousId = "-1";
                if (CurrentMagasin != null)
                {
                    previousId = CurrentMagasin.Id;
                }
                CurrentMagasin = await CacheService.Current.GetDataIfExistAsync<ReferentialMagasin>(ServiceDescriptor.MON_MAGASIN.DataBlobName);
                if (CurrentMagasin != null)
                {
                    IdMagasin = CurrentMagasin.Id;
                    // Persisting under "IdPdv" lets LoadMagasinIdAsync find the store on the next
                    // launch without the legacy key.
                    await CacheService.Current.AddSecuredValueStringAsync("IdPdv", IdMagasin);
                }
                CurrentHoraireComputed = new DateTime();
                if (previousId != "-1" && CurrentMagasin != null && previousId != CurrentMagasin.Id)
                {
                    // previousId != CurrentMagasin.Id for sécurité sinon le message "Current Magasin Updated" peut être envoyé à tort
                    Messenger.Default.Send(new CurrentMagasinUpdatedMsg());
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLog(exception);
            }
        }

        /// <summary>
        /// The account is replaced only when the cache result is successful and differs from the
        /// current one. Statistics are reset only for changes after the first load, so the
        /// launch-time load does not reset them. The EstEncarte tag is sent on every call, whether
        /// or not the account changed.
        /// </summary>
        public async Task ReloadCurrentAccount()
        {
            try
            {
                var currentAccount = await DependencyService.Get<CRCCacheService>().Get<ReferentialClient>(ServiceDescriptor.REFERENTIAL_CLIENT);
                if (currentAccount.IsSuccessful &&
                    !currentAccount.IsEqualWith(CurrentAccount))
                {
                    CurrentAccount = currentAccount;
                    if (_accountInitialized)
                    {
                        await DependencyService.Get<StatisticsService>().ResetAsync();
                    }
                    Messenger.Default.Send(new CurrentAccountUpdatedMsg());
                }
                DependencyService.Get<BatchProxyService>().TagUserPropertie(BatchProxyService.UserProperties.EstEncarte, currentAccount != null);
                // Set even when the first load failed its success check or found no change.
                _accountInitialized = true;
            }
            catch (Exception exception)
            {
                Logger.WriteLog(exception);
            }
        }

        /// <summary>
        /// A non-empty cached list is applied only if it differs from _services. With a null or
        /// empty list and authIfNoData true, it authenticates with IdMagasin and applies the
        /// returned services. Only AuthenticationException is caught; other exceptions reach the
        /// caller.
        /// </summary>
        public async Task ReloadServiceBaseUrls(bool authIfNoData = true)
        {
            var services = await DependencyService.Get<CRCCacheService>().Get<List<ListeServicesItem>>(ServiceDescriptor.LISTE_SERVICES);
            if (services == null || services.Any() == false)
            {
                try
                {
                    if (!authIfNoData)
                    {
                        return;
                    }
                    var auth = await AuthenticationService.AuthenticateAsync(IdMagasin);
                    if (auth?.Services != null && !_services.IsEqualWith(auth.Services))
                    {
                        ServiceDescriptor.SetBaseUrls(auth.Services);
                        _services = auth.Services;
                        Messenger.Default.Send(new CurrentServiceBaseUrlUpdatedMsg());
                    }
                }
                // ignore auth exception
                catch (AuthenticationException)
                {
                    Logger.WriteLog("RELOADSERVICEBASEURL EXCEPTION: No services and authentication failure");
                }
            }
            else if (_services == null || !_services.IsEqualWith(services))
            {
                ServiceDescriptor.SetBaseUrls(services);
                _services = services;
                Messenger.Default.Send(new CurrentServiceBaseUrlUpdatedMsg());
            }
        }

        /// <summary>
        /// Posts the new store id, allowing a token refresh. On success it drops store-dependent
        /// caches, writes the returned referentials, resets statistics and reloads the store from
        /// cache. Any exception yields false, including one thrown after the server accepted the
        /// change.
        /// </summary>
        public async Task<bool> UpdateMagasin(string newMagasinId)
        {
            try
            {
                var crcService = DependencyService.Get<CRCCacheService>();
                var payload = new MajMagasinPayload
                {
                    Id = newMagasinId
                };

                var response = await DependencyService.Get<HttpService>().Post<ReferentialsResponse>(ServiceDescriptor.MAJ_MAGASINS, payload, forceRefreshTokenIfInvalid: true);

                if (response.IsSuccessful)
                {
                    await crcService.DeleteAsync(ServiceDescriptor.HOME);
                    await crcService.DeleteAsync(ServiceDescriptor.LISTE_PROSPECTUS);
                    await crcService.DeleteAsync(ServiceDescriptor.MA_SELECTION);
                    await crcService.DeleteAsync(ServiceDescriptor.LISTE_DOCUMENTS);
                    await crcService.DeleteAsync(ServiceDescriptor.LE_MARCHE);
                    await crcService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                    await crcService.DeleteAsync(ServiceDescriptor.HOME);
                    await crcService.DeleteAsync(ServiceDescriptor.PLAN_MAGASIN);
                    await crcService.DeleteAsync(ServiceDescriptor.PLAN_MAGASIN_CENTRES_INTERETS);
                    await crcService.DeleteAsync(ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE);
                    // Reached through the singleton rather than this, which is the same object
                    // once Context has been used.
                    Context.DateCarburant = new DateTime();
                    await ReferentialsUtils.UpdateReferentials(response);
                    await DependencyService.Get<StatisticsService>().ResetAsync();
                    // The context takes the stored new store, which sends CurrentMagasinUpdatedMsg.
                    await ReloadCurrentMagasin();
                }
                return response.IsSuccessful;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the in-memory account and card number, the stored card number, the account,
        /// ticket and advantage caches and the local "already shown" lists, then resets statistics.
        /// The first exception ends the sequence silently, so later deletions are skipped.
        /// </summary>
        public async Task ClearDataOnLogoutAsync()
        {
            try
            {
                DependencyService.Get<BatchProxyService>().TagUserPropertie(BatchProxyService.UserProperties.EstEncarte, false);
                IsShowingFidelityCardNumber = false;
                CurrentAccount = null;
                await SetFidelityCardNumberAsync(null);
                var cacheService = DependencyService.Get<CRCCacheService>();
                await cacheService.DeleteAsync(ServiceDescriptor.MON_COMPTE_DECAGNOTTAGE_INFORMATIONS);
                await cacheService.DeleteAsync(ServiceDescriptor.REFERENTIAL_CLIENT);
                await cacheService.DeleteAsync(ServiceDescriptor.MON_COMPTE_INFORMATIONS);
                await cacheService.DeleteAsync(ServiceDescriptor.GET_TICKETS);
                await cacheService.DeleteAsync(ServiceDescriptor.GET_TICKET_DETAILS);
                await cacheService.DeleteAsync(ServiceDescriptor.GET_WEKOHISTORY);
                await cacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                // With the service list gone, the next ReloadServiceBaseUrls call with
                // authIfNoData true will authenticate; _services itself is kept.
                await cacheService.DeleteAsync(ServiceDescriptor.LISTE_SERVICES);
                await cacheService.DeleteAsync(ServiceDescriptor.HOME);

                await cacheService.DeleteAsync(ServiceDescriptor.MA_SELECTION);
                await cacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                await cacheService.DeleteAsync(ServiceDescriptor.HOME_AVANTAGES_ACTIFS);
                await cacheService.DeleteAsync(ServiceDescriptor.HOME_AVANTAGES_AACTIVER);
                await CacheService.Current.DeleteDataAsync("AvantagesActivableAlreadyShownIdListKey");
                await CacheService.Current.DeleteDataAsync("AvantagesActivatedAlreadyShownIdListKey");
                await CacheService.Current.DeleteDataAsync("NewAvantagesDisplayBypassListKey");
                await CacheService.Current.DeleteDataAsync("AvantagesHiddenIdListKey");
                CacheService.Current.DeleteValueString("BonAchatAlreadyActivated");
                CacheService.Current.DeleteValueString("BonAchatFuturAlreadyActivated");


                await DependencyService.Get<StatisticsService>().ResetAsync();
            }
            catch
            { }
        }

        /// <summary>
        /// Only the advantages list is dropped on login, so it is fetched again for the new
        /// account.
        /// </summary>
        internal Task ClearDataOnLoginAsync()
        {
            var cacheService = DependencyService.Get<CRCCacheService>();
            return cacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
        }

        public async Task ClearServicesOnLogoutAsync()
        {
            await ClearDataOnLogoutAsync();
            // Sent after clearing completes, even when clearing stopped early, since that method
            // swallows its errors.
            Messenger.Default.Send(new FidelityCardDeletedMsg());
        }

        /// <summary>
        /// The in-memory token changes before storage is touched. A null or empty value removes the
        /// key. Only synchronous exceptions are caught here; a fault inside the returned task
        /// reaches whoever awaits it.
        /// </summary>
        internal Task SetTokenAsync(string token)
        {
            Token = token;
            try
            {
                if (string.IsNullOrEmpty(Token))
                {
                    CacheService.Current.RemoveSecuredValueString("Token");
                    return Task.CompletedTask;
                }
                return CacheService.Current.AddSecuredValueStringAsync("Token", Token);
            }
            catch (Exception exception)
            {
                Logger.WriteLog($"Error while setting Token in secure storage {exception}");
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Same pattern as SetTokenAsync: the property changes first, empty input removes the key,
        /// and synchronous storage failures are reported to TrackErrorService and logged instead of
        /// thrown.
        /// </summary>
        public Task SetFidelityCardNumberAsync(string fidelityCardNumer)
        {
            FidelityCardNumber = fidelityCardNumer;
            try
            {
                if (string.IsNullOrEmpty(FidelityCardNumber))
                {
                    CacheService.Current.RemoveSecuredValueString("FidelityCardNumber");
                    return Task.CompletedTask;
                }
                return CacheService.Current.AddSecuredValueStringAsync("FidelityCardNumber", FidelityCardNumber);
            }
            catch (Exception exception)
            {
                TrackErrorService.SendError(nameof(AppContext), new SetFidelityException("Error while setting Token in secure storage", exception));
                Logger.WriteLog($"Error while setting Token in secure storage {exception}");
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Both events are raised only from the IsInForeground setter, when its value actually
        /// changes.
        /// </summary>
        public event EventHandler BackFromBackground;
        public event EventHandler GoToBackground;
    }
}
