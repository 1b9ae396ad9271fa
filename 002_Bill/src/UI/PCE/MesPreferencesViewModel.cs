/*
 * Shows and edits the current account's email, mobile number and consent switches (SMS, mail,
 * commercial profiling, paperless tickets). LoadDataAsync reads the account record under
 * MON_COMPTE_INFORMATIONS, from cache or server, copies it into the bound properties and only then
 * sets _isInit. After that, a user change to a consent switch updates an analytics user property
 * and raises PreferencesChanged. ValidPCEAsync posts the consent and ticket choices, writes them
 * onto App.AppContext.CurrentAccount, clears the cached record and pops the view. A
 * CurrentAccountUpdatedMsg subscription reloads from cache until OnDisappearing unregisters it.
 */
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Models.Compte;
using Bill.Models.PCE;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Abstract;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Extensions.IxneliaHelperExtensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using OneTrust;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.PCE
{
    public class MesPreferencesViewModel : PageViewModelCacheAware
    {
        private readonly IFirebaseAnalyticsService _firebaseStatisticService;
        
        /// <summary>
        /// Stays false until the first successful load, so filling the properties from data raises
        /// no analytics call and no PreferencesChanged; it is only ever set to true, so later loads
        /// that change a value do raise them.
        /// </summary>
        private bool _isInit;
        
        private string _email;
        private string _phoneNumber;
        
        private bool _isOptinSmsActive;
        private bool _isSmsAvailable;

        private bool _isOptinMailActive;
        private bool _isMailAvailable;

        private bool _isOptinComActive;

        private bool _isTicketDematActive;
        private bool _isTicketDematAvailable;

        /// <summary>
        /// Last applied account record; a server fetch equal to it is not applied again.
        /// </summary>
        private AccountPersonalData _account;

        /// <summary>
        /// Raised after initialisation, only when SetDataBoundProperty reports a change to one of
        /// the four consent switches.
        /// </summary>
        public event EventHandler PreferencesChanged;

        #region Properties
        
        #region Data Bindings

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                SetDataBoundProperty(ref _email, value);
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                SetDataBoundProperty(ref _phoneNumber, value);
            }
        }

        public bool IsOptinSmsActive
        {
            get
            {
                return _isOptinSmsActive;
            }
            set
            {
                if (SetDataBoundProperty(ref _isOptinSmsActive, value)
                    && _isInit)
                {
                    // The mail and SMS setters send the same combined flag: turning SMS off while
                    // mail stays on still sends "1"; only both off sends "0".
                    _firebaseStatisticService.SetUserProperties("optin_mouvement", (IsOptinMailActive || IsOptinSmsActive) ? "1": "0");
                    PreferencesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsSmsAvailable
        {
            get
            {
                return _isSmsAvailable;
            }
            set
            {
                SetDataBoundProperty(ref _isSmsAvailable, value);
            }
        }

        public bool IsOptinMailActive
        {
            get
            {
                return _isOptinMailActive;
            }
            set
            {
                if (SetDataBoundProperty(ref _isOptinMailActive, value)
                    && _isInit)
                {
                    _firebaseStatisticService.SetUserProperties("optin_mouvement", (IsOptinMailActive || IsOptinSmsActive) ? "1" : "0");
                    PreferencesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsMailAvailable
        {
            get
            {
                return _isMailAvailable;
            }
            set
            {
                SetDataBoundProperty(ref _isMailAvailable, value);
            }
        }

        public bool IsOptinComActive
        {
            get
            {
                return _isOptinComActive;
            }
            set
            {
                if (SetDataBoundProperty(ref _isOptinComActive, value)
                    && _isInit)
                {
                    // The profiling property follows the commercial consent alone.
                    _firebaseStatisticService.SetUserProperties("optin_profilage", IsOptinComActive ? "1" : "0");
                    PreferencesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsTicketDematActive
        {
            get
            {
                return _isTicketDematActive;
            }
            set
            {
                if (SetDataBoundProperty(ref _isTicketDematActive, value) 
                    && _isInit)
                {
                    // Paperless tickets raise the change event but send no analytics property.
                    PreferencesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsTicketDematAvailable
        {
            get
            {
                return _isTicketDematAvailable;
            }
            set
            {
                SetDataBoundProperty(ref _isTicketDematAvailable, value);
            }
        }

        #endregion
        
        #region Commands

        /// <summary>
        /// Each read of these properties builds a new CommandAsync instance.
        /// </summary>
        public CommandAsync GoToOneTrusTPreferenceCenterCommand => new CommandAsync(GoToOneTrustPreferenceCenterAsync);

        public CommandAsync ValidPCECommand => new CommandAsync(ValidPCEAsync);
        #endregion

        private readonly CRCCacheService _crcCacheService;

        #endregion

        public MesPreferencesViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Preferences, BatchProxyService.TrackView.None)
        {
            _firebaseStatisticService = DependencyService.Get<IFirebaseAnalyticsService>();
            _crcCacheService = DependencyService.Get<CRCCacheService>();
            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, action =>
            {
                LoadDataFromCache();
            });
        }

        #region Overrides

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Unregister drops every messenger registration of this instance; the constructor is
            // the only place that registers, so account updates stop reloading this view model
            // once it has disappeared.
            Messenger.Default.Unregister(this);
        }

        public override async Task<bool> LoadDataFromCache()
        {
            return await LoadDataAsync(false);
        }

        public override async Task<bool> LoadDataFromServer()
        {
            return await LoadDataAsync(true);
        }

        #endregion

        /// <summary>
        /// With forceServerData false the record comes from the cache service's Get; with true it
        /// is fetched, and a result that IsEqualWith the last applied record returns true without
        /// touching any property.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool forceServerData)
        {
            AccountPersonalData accountPersonalData;
            if (!forceServerData)
            {
                accountPersonalData = await DependencyService.Get<CRCCacheService>().Get<AccountPersonalData>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken);
            }
            else
            {
                accountPersonalData = await DependencyService.Get<CRCCacheService>().FetchAsync<AccountPersonalData>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken);
                if (accountPersonalData.IsEqualWith(_account))
                {
                    return true;
                }
            }

            // Reached by both paths; a missing record leaves the current values and reports
            // failure.
            if(accountPersonalData == null)
            {
                return false;
            }

            Email = accountPersonalData.Email;
            PhoneNumber = accountPersonalData.PhoneNumberCellular;
            IsOptinComActive = accountPersonalData.OptinCom;
            IsOptinMailActive = accountPersonalData.OptinMail;
            IsOptinSmsActive = accountPersonalData.OptinSms;
            IsTicketDematActive = accountPersonalData.IsTicketDematActivated;
            IsTicketDematAvailable = accountPersonalData.IsTicketDematDispo;
            IsSmsAvailable = accountPersonalData.OptinSmsDispo;
            IsMailAvailable = accountPersonalData.OptinMailDispo;

            _account = accountPersonalData;
            // Set after all assignments above, so their setters ran with _isInit still false on
            // the first load.
            _isInit = true;

            return true;
        }

        /// <summary>
        /// The view is popped only after both posts in SetPCEDataAsync have completed.
        /// </summary>
        private async Task ValidPCEAsync()
        {
            await SetPCEDataAsync();
            NavigationService.PopViewFromTabControl();
        }

        /// <summary>
        /// Builds the consent payload from the switches, mirrors the values onto the in-memory
        /// current account (which OptinIncitationView reads to decide visibility), clears the
        /// cached account record, then posts consents and the ticket setting one after the other.
        /// </summary>
        private async Task SetPCEDataAsync()
        {
            // IsLoading is set through the UI-thread helper because this method also clears it
            // after several awaits.
            ThreadHelper.InvokeOnUIThread(() => IsLoading = true);

            SetOptinPayload payload = new SetOptinPayload()
            {
                OptinSms = IsOptinSmsActive,
                OptinCom = IsOptinComActive,
                OptinMail = IsOptinMailActive,
            };

            App.AppContext.CurrentAccount.OptinCom = IsOptinComActive;
            App.AppContext.CurrentAccount.OptinMail = IsOptinMailActive;
            App.AppContext.CurrentAccount.OptinSms = IsOptinSmsActive;

            // Cleared before the posts so a later cache load does not reapply the record as it was
            // before this change.
            await _crcCacheService.ResetAsync(ServiceDescriptor.MON_COMPTE_INFORMATIONS);

            await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.PCE_SET_OPTIN, payload);

            TicketUpdatePayload ticketPayload = new TicketUpdatePayload()
            {
                IsTicketDematActivated = IsTicketDematActive
            };

            App.AppContext.CurrentAccount.IsTicketDematActivated = IsTicketDematActive;

            await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.UPDATE_TICKET_DEMAT, ticketPayload);

            ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
        }

        /// <summary>
        /// Opens the consent page through the OneTrustBuilder singleton and returns its task
        /// directly.
        /// </summary>
        private Task GoToOneTrustPreferenceCenterAsync()
        {
            return OneTrustBuilder.Instance.ShowMesConsentementsPage();
        }
    }
}
