/*
 * Drives the home screen. The cache or server loaders each rebuild one area of the page: home
 * content (banners, news, market categories, last ticket), referentials, games, advantages,
 * gift-card totals, fuel readings and exceptional opening hours. Each loader replaces a bound
 * property only when the new content differs, then sends DisplayDataOnHome so the view redraws.
 * Messenger handlers registered in OnAppearing and removed in OnDisappearing trigger reloads when
 * the store, the account or connectivity changes. Dismissals, favourite fuels and first-display
 * flags persist across sessions under CacheService keys, and the commands wrap navigation to other
 * screens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Authentication;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.CarteCadeau;
using Bill.Business.Models.Home;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Models.Statistics;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using Bill.Models.Home;
using Bill.Services;
using Bill.UI.TabControl;
using Bill.Utils.Helpers;
using Bill.ViewModels.Avantages.Activated;
using Bill.ViewModels.CarteCadeau;
using Bill.ViewModels.Compte.Cagnotte;
using Bill.ViewModels.Divers;
using Bill.ViewModels.FileAttente;
using Bill.ViewModels.Home.Carburant;
using Bill.ViewModels.Home.HomeCarburant;
using Bill.ViewModels.Jeux;
using Bill.ViewModels.ListeMemo;
using Bill.ViewModels.Magasin;
using Bill.ViewModels.MaSelection;
using Bill.ViewModels.Marche.Item;
using Bill.ViewModels.Marche.LaSelection;
using Bill.ViewModels.NavigationTutorial;
using Bill.ViewModels.Notifications;
using Bill.ViewModels.Scan;
using Bill.ViewModels.ScanAchat;
using Bill.ViewModels.WebContent;
using GalaSoft.MvvmLight.Messaging;
using OneTrust;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.ViewModels.Home
{
    /// <summary>
    /// The base constructor gets LoadingMode.LoadFromCacheThenServer. The two loading overrides
    /// below both funnel into LoadDataAsync, differing only in whether the server is forced.
    /// </summary>
    public class HomeViewModel : PageViewModelCacheAware, IContainsMagasinOpeningStateViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved once in the constructor through DependencyService. It is used only to log taps
        /// that lead to the account screens.
        /// </summary>
        private readonly FirebaseStatisticService _firebaseStatisticService;
        /// <summary>
        /// Holds the last successful HomeInformation. LoadHomeInformationsAsync returns early when
        /// a new response IsEqualWith it, so an unchanged payload skips all list rebuilding and the
        /// DisplayDataOnHome message.
        /// </summary>
        private HomeInformation _inMemoryData;

        // Constants
        private const int TapNavigationDelay = 1550;
        /// <summary>
        /// HideLastTicket shows its confirmation popup only while the stored dismiss count is below
        /// this value. Counts 0, 1 and 2 show the popup and bump the counter on validation. From 3
        /// on, the frame is updated without asking.
        /// </summary>
        private const int ThresholdForStopShowingPopinLastTicket = 3;

        // DataBinding
        private List<JeuAccessItemViewModel> _jeuAccessList = new List<JeuAccessItemViewModel>();
        /// <summary>
        /// Time of the previous tap checked by CanNavigate. It starts at DateTime.MinValue, so the
        /// very first tap always passes the delay check.
        /// </summary>
        private DateTime _lastTap;
        /// <summary>
        /// Filled by LoadAvantageInfoAsync and coalesced to an empty list when the response has
        /// none. Read by UpdateAvantageInfoAsync and HideNewAvantagesAsync.
        /// </summary>
        private List<string> _idsAvantagesActivatedList;
        private List<string> _idsAvantagesActivableList;
        private string _fidelityCardAmountLabelForDisplay;

        /// <summary>
        /// Static and internal, it is overwritten by every HomeViewModel constructor, so it points
        /// at the most recently created instance.
        /// </summary>
        internal static HomeViewModel Current
        {
            get;
            private set;
        }

        /// <summary>
        /// Bottom and top banners are replaced in bulk through ReplaceRange, so the bound view
        /// receives one collection update per refresh instead of one per item.
        /// </summary>
        public ObservableRangeCollection<BannerItemViewModel> BottomBanners { get; set; } = new ObservableRangeCollection<BannerItemViewModel>();
        public ObservableRangeCollection<BannerItemViewModel> TopBanners { get; set; } = new ObservableRangeCollection<BannerItemViewModel>();
        public ObservableRangeCollection<CarburantFavorisStationItemViewModel> StationServiceList { get; set; } = new ObservableRangeCollection<CarburantFavorisStationItemViewModel>();
        /// <summary>
        /// Maps each home block name to its display position, 0 to 18. It is cleared and rebuilt on
        /// every OnAppearing, so calling Add twice never meets an existing key.
        /// </summary>
        public Dictionary<string, int> BlocksDictionary { get; private set; } = new Dictionary<string, int>();


        /// <summary>
        /// Every read of these expression-bodied command properties creates a new Command instance
        /// wrapping the matching private method.
        /// </summary>
        public Command GoToMagasinCommand => new Command(GoToMagasin);

        public Command GoToMagasinFromBandeauCommand => new Command(GoToMagasinFromHoraireExceptionnel);

        public Command ShowAllProspectusCommand => new Command(ShowAllProspectus);

        public Command ShowScanAchatCommand => new Command(ShowScanAchat);

        public Command ShowFileAttenteCommand => new Command(ShowFileAttente);

        public Command ShowMaSelectionCommand => new Command(ShowMaSelection);

        public Command GoToMyCardCommand => new Command(GoToMyCard);

        public Command GoToCagnottageCommand => new Command(GoToCagnottage);

        public Command GoToNotificationsCenterCommand => new Command(GoToNotificationsCenter);

        public Command GoToMarcheSelectionCommand => new Command(GoToMarcheSelection);

        public Command GoToMaListeCommand => new Command(GoToMemo);

        /// <summary>
        /// Unlike its neighbours, this command is a CommandWithLogging tagged with the Avantages
        /// statistics module.
        /// </summary>
        public CommandWithLogging GoToAvantagesCommand => new CommandWithLogging(GoToAvantages, StatisticsInfo.Modules.Avantages);

        public Command GoToAvantagesActivatedCommand => new Command(GoToAvantagesActivated);

        public Command GoToCarteCadeauCommand => new Command(GoToCarteCadeau);

        public Command<int> GoToSelectedMarcheCommand => new Command<int>(GoToSelectedMarche);

        public Command<PartenaireItemViewModel> GoToApplicationCommand => new Command<PartenaireItemViewModel>(GoToApplication);

        /// <summary>
        /// The async commands hand the bound item, or nothing, to the matching Task-returning
        /// method below.
        /// </summary>
        public CommandAsync<BannerItemViewModel> BannerTappedCommand => new CommandAsync<BannerItemViewModel>(BannerTappedAsync);

        public CommandAsync<NewsItemViewModel> NavigateToNewsCommand => new CommandAsync<NewsItemViewModel>(NavigateToNewsAsync);

        public CommandAsync GoToInfoProduitCommand => new CommandAsync(GoToInfoProduitAsync);

        public CommandAsync<NewsItemViewModel> TapImageCommand => new CommandAsync<NewsItemViewModel>(TapImageAsync);

        public CommandAsync<CarburantFavorisStationItemViewModel> GoToSelectCarburantCommand => new CommandAsync<CarburantFavorisStationItemViewModel>(GoToSelectCarburantAsync);

        public CommandAsync GotoRecettesCommand => new CommandAsync(GoToRecettesAsync);

        public CommandAsync<string> HideHoraireExceptionnelCommand => new CommandAsync<string>(HideHorairesExceptionnelAsync);

        public CommandAsync HideNewAvantagesCommand => new CommandAsync(HideNewAvantagesAsync);

        /// <summary>
        /// Set from the Compte setter and from the ConnectivityChanged handler, both through
        /// GetFidelityCardAmountLabel, so it switches between the online and offline labels.
        /// </summary>
        public string FidelityCardAmountLabelForDisplay
        {
            get => _fidelityCardAmountLabelForDisplay;
            set => SetDataBoundProperty(ref _fidelityCardAmountLabelForDisplay, value);
        }


        // Page data
        private HomeInformation _homeInformation;
        private List<NewsItemViewModel> _news;
        private List<MarcheCategorieItemViewModel> _marcheCategorie;
        private BannerItemViewModel _bannerMiddle;
        private BannerItemViewModel _QELMCBanner;
        private ReferentialClient _compte;
        private bool _hasFidelityCard;
        private bool _isFidelityCardVisualVisible;
        private string _headerTitle;
        private string _newNotificationsCount;
        private Horaire _horaireExceptionnel;
        private bool _hasHoraireExceptionnel;
        private int _countAvantage;
        private bool _isPriceSearchVisible;
        private decimal _countCarteCadeau;
        private DateTime _lastUpdate;
        private LastTicketItemViewModel _lastTicketItem;

        public HomeInformation HomeInformation
        {
            get => _homeInformation;
            set => SetDataBoundProperty(ref _homeInformation, value);
        }

        public List<NewsItemViewModel> News
        {
            get => _news;
            set => SetDataBoundProperty(ref _news, value);
        }

        public List<JeuAccessItemViewModel> JeuAccessList
        {
            get => _jeuAccessList;
            set => SetDataBoundProperty(ref _jeuAccessList, value);
        }

        public List<MarcheCategorieItemViewModel> MarcheCategorie
        {
            get => _marcheCategorie;
            set => SetDataBoundProperty(ref _marcheCategorie, value);
        }

        public BannerItemViewModel BannerMiddle
        {
            get => _bannerMiddle;
            set => SetDataBoundProperty(ref _bannerMiddle, value);
        }

        public BannerItemViewModel QELMCBanner
        {
            get => _QELMCBanner;
            set
            {
                SetDataBoundProperty(ref _QELMCBanner, value);
                // IsQELMCVisible is raised explicitly after the banner changes.
                OnPropertyChanged(nameof(IsQELMCVisible));
            }
        }

        /// <summary>
        /// Setting the account drives several dependent values. A non-null account marks the page
        /// loaded and, when a fidelity card number exists, computes the amount label and card
        /// visual. HasFidelityCard follows whether an account is present. HasFidelityCard gates
        /// LoadAvantageInfoAsync and LoadTotalCarteCadeauAsync, so Compte must be assigned before
        /// those loaders run; LoadDataAsync ensures this by loading home information first.
        /// </summary>
        public ReferentialClient Compte
        {
            get => _compte;
            set
            {
                SetDataBoundProperty(ref _compte, value);

                if (_compte != null)
                {
                    IsLoaded = true;
                    if (!string.IsNullOrEmpty(AppContext.Context.FidelityCardNumber))
                    {
                        FidelityCardAmountLabelForDisplay = GetFidelityCardAmountLabel(_compte);
                        // The card visual shows only below 100. For example, a digital amount of
                        // 99.5 shows it and 100 hides it.
                        IsFidelityCardVisualVisible = _compte.Fidelity.FidelityAmountDigital < 100;
                    }
                }

                // Set on every assignment, including null, so clearing the account also clears the
                // card flag.
                HasFidelityCard = _compte != null;
            }
        }

        public bool HasFidelityCard
        {
            get { return _hasFidelityCard; }
            set { SetDataBoundProperty(ref _hasFidelityCard, value); }
        }

        public bool IsFidelityCardVisualVisible
        {
            get => _isFidelityCardVisualVisible;
            set => SetDataBoundProperty(ref _isFidelityCardVisualVisible, value);
        }

        public string HeaderTitle
        {
            get => _headerTitle;
            set => SetDataBoundProperty(ref _headerTitle, value);
        }

        public string NewNotificationsCount
        {
            get => _newNotificationsCount;
            set => SetDataBoundProperty(ref _newNotificationsCount, value);
        }

        public Horaire HoraireExceptionnel
        {
            get => _horaireExceptionnel;
            set => SetDataBoundProperty(ref _horaireExceptionnel, value);
        }

        public bool HasHoraireExceptionnel
        {
            get => _hasHoraireExceptionnel;
            set => SetDataBoundProperty(ref _hasHoraireExceptionnel, value);
        }

        /// <summary>
        /// IsAvantagesVisible is recalculated only here, when the count actually changes. For
        /// example, a count of 3 with a card gives true, and a count of 0 gives false whatever the
        /// card state.
        /// </summary>
        public int CountAvantage
        {
            get => _countAvantage;
            set
            {
                if (SetDataBoundProperty(ref _countAvantage, value))
                {
                    IsAvantagesVisible = CountAvantage > 0 && HasFidelityCard;
                }
            }
        }

        public bool IsPriceSearchVisible
        {
            get => _isPriceSearchVisible;
            set => SetDataBoundProperty(ref _isPriceSearchVisible, value);
        }

        /// <summary>
        /// Backed by _countCarteCadeau. A real change also notifies HasFidAndCarteCadeau and
        /// SoldeCarteCadeauText, the two values derived from it.
        /// </summary>
        public decimal TotalValueCarteCadeau
        {
            get => _countCarteCadeau;
            set
            {
                if (SetDataBoundProperty(ref _countCarteCadeau, value))
                {
                    OnPropertyChanged(nameof(HasFidAndCarteCadeau));
                    OnPropertyChanged(nameof(SoldeCarteCadeauText));
                }
            }
        }

        /// <summary>
        /// Notifies HasFidAndCarteCadeau when the date changes, so bindings on that flag refresh
        /// alongside the gift-card update.
        /// </summary>
        public DateTime LastUpdate
        {
            get => _lastUpdate;
            set
            {
                if (SetDataBoundProperty(ref _lastUpdate, value))
                {
                    OnPropertyChanged(nameof(HasFidAndCarteCadeau));
                }
            }
        }

        public LastTicketItemViewModel LastTicketItem
        {
            get => _lastTicketItem;
            set => SetDataBoundProperty(ref _lastTicketItem, value);
        }

        /// <summary>
        /// Rebuilt on every read from the current store's Applications. It is null when the store
        /// or its application list is missing, and loaders raise PropertyChanged on it after store
        /// data changes.
        /// </summary>
        public List<PartenaireItemViewModel> AppPartenaireList =>
            AppContext.Context.CurrentMagasin?.Applications?.Select((partenaire) => new PartenaireItemViewModel(partenaire)).ToList();

        /// <summary>
        /// These pass-throughs read AppContext directly and are refreshed by the PropertyChanged
        /// calls in UpdateHeader.
        /// </summary>
        public string CurrentMagasinHoraire => AppContext.Context.CurrentMagasinHoraire;

        public bool CurrentMagasinIsOpenOrWillOpenToday => AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday;

        public string CurrentMagasinStateText => AppContext.Context.CurrentMagasinStateText;

        private CarburantFavorisStationItemViewModel _stationsServiceFirst;

        public CarburantFavorisStationItemViewModel StationServiceFirst
        {
            get { return _stationsServiceFirst; }
            set => SetDataBoundProperty(ref _stationsServiceFirst, value);
        }

        private bool _hasOnlyOneStationService;
        private bool _hasReleverCarburant;
        private bool _hasFavoriteCarburant;
        private bool _isAvantagesVisible;
        private bool _isQELMCVisible;
        public bool HasOnlyOneStationService
        {
            get { return _hasOnlyOneStationService; }
            set => SetDataBoundProperty(ref _hasOnlyOneStationService, value);
        }
        public bool HasReleverCarburant
        {
            get => _hasReleverCarburant;
            set
            {
                // Raises PropertyChanged again only when SetDataBoundProperty reports that the
                // value changed.
                if (SetDataBoundProperty(ref _hasReleverCarburant, value))
                {
                    OnPropertyChanged(nameof(HasReleverCarburant));
                }
            }
        }

        public bool HasFavoriteCarburant
        {
            get => _hasFavoriteCarburant;
            set => SetDataBoundProperty(ref _hasFavoriteCarburant, value);
        }

        public bool IsAvantagesVisible
        {
            get => _isAvantagesVisible;
            set => SetDataBoundProperty(ref _isAvantagesVisible, value);
        }

        public bool IsQELMCVisible
        {
            get => _isQELMCVisible;
            set => SetDataBoundProperty(ref _isQELMCVisible, value);
        }

        /// <summary>
        /// True only with a card and a positive total. For example, a card with a total of 15.50
        /// gives true, and a total of 0 gives false.
        /// </summary>
        public bool HasFidAndCarteCadeau => HasFidelityCard && TotalValueCarteCadeau > 0;

        /// <summary>
        /// The wording is chosen by a threshold of 2. For example, 1.99 picks the singular text and
        /// 2 picks the plural.
        /// </summary>
        public string SoldeCarteCadeauText => TotalValueCarteCadeau < 2
            ? TextResources.Home_CarteCadeau_SoldeSingulier
            : TextResources.Home_CarteCadeau_SoldeMultiple;

        /// <summary>
        /// True from the first-display notification registration until its callback runs. While it
        /// is set, DisplayNavigationTutorial returns at once, so the tutorial never appears over
        /// the notification prompt.
        /// </summary>
        bool _isNotificationAnswerExpected;

        bool _isNewAvantagesDisplayRequired;

        /// <summary>
        /// Set by UpdateAvantageInfoAsync when unseen advantages exist and have not been bypassed.
        /// </summary>
        public bool IsNewAvantagesDisplayRequired
        {
            get => _isNewAvantagesDisplayRequired;
            set => SetDataBoundProperty(ref _isNewAvantagesDisplayRequired, value);
        }

        public HomeViewModel() : base(
            LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.Home)
        {
            Current = this; //Just here to be able to access indirectly the current homepage from inside it.
            // Resolved here because GoToCagnottage and GoToMyCard use it without a null check.
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        /// <summary>
        /// Each appearance rebuilds the block map and registers the messenger handlers that
        /// OnDisappearing removes. A store change reloads from cache, while an account change or
        /// card deletion runs UpdateForFidelityStateChangedAsync.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();

            InitializeBlocksDictionary();

            Messenger.Default.Register<CurrentMagasinUpdatedMsg>(this, async (magasinUpdateMessage) =>
            {
                await LoadDataAsync(false);
            });

            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, async (obj) =>
            {
                await UpdateForFidelityStateChangedAsync();
            });

            Messenger.Default.Register<FidelityCardDeletedMsg>(this, async (obj) =>
            {
                await UpdateForFidelityStateChangedAsync();
            });

            // Registered with the string token "ConnectivityChanged". The label is recomputed on
            // the UI thread because GetFidelityCardAmountLabel picks a different text when
            // offline.
            Messenger.Default.Register<string>("ConnectivityChanged", (obj) =>
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (!string.IsNullOrEmpty(AppContext.Context.FidelityCardNumber))
                    {
                        FidelityCardAmountLabelForDisplay = GetFidelityCardAmountLabel(Compte);
                    }
                });
            });
        }

        /// <summary>
        /// After the base logic, the consent SDK is set up and its banner shown.
        /// </summary>
        public override async Task OnAppearingAsync()
        {
            await base.OnAppearingAsync();

            await InitAndShowBannerAsync();
        }

        /// <summary>
        /// The consent SDK is initialised on a background task, with a callback that shows the
        /// banner and OnConsentChanged as the consent callback. ShowBanner is then called once more
        /// after initialisation completes. An exception from either step is logged and swallowed,
        /// so the home page keeps loading without the banner.
        /// </summary>
        async Task InitAndShowBannerAsync()
        {
            try
            {
                await Task.Run(async () =>
                {
                    var redirectOTCustomLinks = new List<OneTrustBuilder.UrlLinkOnTextPart>();
                    var apiKey = ConfigurationSettings.GetOneTrustApiKeyByConfig();
                    var sdkVersion = "6.20.0";
                    await OneTrustBuilder.Instance.Init(() => OneTrustBuilder.Instance.ShowBanner(), OnConsentChanged, redirectOTCustomLinks, apiKey, sdkVersion);
                });

                await OneTrustBuilder.Instance.ShowBanner();
            }
            catch (Exception error)
            {
                Logger.WriteLog($"Error while initializing OneTrust Sdk : {error}");
            }
        }

        /// <summary>
        /// Rebuilt in a fixed order. The values are the positions of the page blocks, TopBanners
        /// first and BottomBanners last.
        /// </summary>
        void InitializeBlocksDictionary()
        {
            BlocksDictionary.Clear();

            BlocksDictionary.Add("TopBanners", 0);
            BlocksDictionary.Add("Header", 1);
            BlocksDictionary.Add("User", 2);
            BlocksDictionary.Add("HoraireExcept", 3);
            BlocksDictionary.Add("LastTicket", 4); //Derniers tickets enregistrés
            BlocksDictionary.Add("NouveauxAvantages", 5); //Nouveaux avantages disponibles
            BlocksDictionary.Add("News", 6);
            BlocksDictionary.Add("InfoProduitEtAvantage", 7);
            BlocksDictionary.Add("QuickAccess", 8); //Quantités d'avantages et cartes kdo
            BlocksDictionary.Add("CarteCadeau", 9);
            BlocksDictionary.Add("Prospectus", 10);
            BlocksDictionary.Add("MiddleBanner", 11);
            BlocksDictionary.Add("Carburant", 12);
            BlocksDictionary.Add("Jeux", 13);
            BlocksDictionary.Add("LeMarche", 14);
            BlocksDictionary.Add("MaSelection", 15);
            BlocksDictionary.Add("QELMC", 16);
            BlocksDictionary.Add("ApplicationsPartenaire", 17);
            BlocksDictionary.Add("BottomBanners", 18);
        }

        /// <summary>
        /// A cache load is LoadDataAsync without forcing the server.
        /// </summary>
        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync(false);
        }

        /// <summary>
        /// A server load is LoadDataAsync forcing fresh data for every loader that supports it.
        /// </summary>
        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }

        /// <summary>
        /// The loaders run in sequence, and the order matters. Home information sets Compte first,
        /// which the advantage and gift-card loaders depend on. Referentials load only on server
        /// refresh. The result is true whenever HomeInformation is set, even if a later step threw,
        /// because the catch block returns the same test.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool getServerData)
        {
            // The flag is cleared before authenticating, so re-authentication with the current
            // store id happens once after an update, even if it throws.
            if (AppContext.Context.IsFirstLaunchAfterApplicationUpdate)
            {
                AppContext.Context.IsFirstLaunchAfterApplicationUpdate = false;

                await AuthenticationService.AuthenticateAsync(AppContext.Context.IdMagasin);
            }

            // On the first ever display, the notification UI is registered and the flag is stored.
            // The callback clears the wait flag and then tries to show the navigation tutorial.
            if (CacheService.Current.GetStringValueIfExist("homeViewAlreadyDisplayed") == null)
            {
                _isNotificationAnswerExpected = true;
                NotificationHelper.RegisterNotificationUI(NotificationRegisterOrigin.HomePage, true, () =>
                {
                    _isNotificationAnswerExpected = false;
                    DisplayNavigationTutorial();
                });

                CacheService.Current.AddValueString("homeViewAlreadyDisplayed", true);
            }

            try
            {
                await LoadHomeInformationsAsync(getServerData);

                // Stops before any other loader runs if the page's cancellation token has fired,
                // reporting false.
                if (ViewModelCancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                if (getServerData)
                {
                    await LoadReferentialDataAsync(getServerData);
                }

                UpdateHeader();

                // Shown only when the product info service is activated.
                IsPriceSearchVisible = ServiceDescriptor.INFOS_PRODUITS.IsActivated();

                await LoadJeuxAccessAsync(getServerData);
                await LoadAvantageInfoAsync(getServerData);
                await LoadTotalCarteCadeauAsync(getServerData);

                // Fuel readings and exceptional hours come from the current store already held in
                // AppContext, so they need no getServerData switch.
                await UpdateCarburantAsync();
                await UpdateHoraireExceptionnelAsync();

                return HomeInformation != null;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);

                return HomeInformation != null;
            }
            finally
            {
                // Runs even after an exception. On a server load with AppContext not yet loaded,
                // it starts AppContext.Load in the background without awaiting it, and sets the
                // app shortcuts.
                if (getServerData && !AppContext.Context.IsLoaded)
                {
                    Task.Factory.StartNew(AppContext.Context.Load).FireAndForget();
                    ShortcutHelper.SetShortcuts();
                }
            }
        }

        /// <summary>
        /// Used to load home information, from cache or not
        /// </summary>
        /// <param name="getServerData">if true, we want refresh data from server</param>
        private async Task LoadHomeInformationsAsync(bool getServerData)
        {
            // Records whether any bound data changed. Only a cache load that changed something
            // sends DisplayDataOnHome at the end; server loads rely on later loaders to send it.
            bool dataModification = false;
            CRCCacheService cacheService = DependencyService.Get<CRCCacheService>();
            try
            {
                // FetchAsync forces the server, while Get reads the cached copy; both use the
                // page's cancellation token.
                var homeInformation = getServerData
                    ? await cacheService.FetchAsync<HomeInformation>(ServiceDescriptor.HOME, ViewModelCancellationToken)
                    : await cacheService.Get<HomeInformation>(ServiceDescriptor.HOME, ViewModelCancellationToken);

                // Compte and the header title are refreshed before the success check, so the
                // greeting follows the account even when the home response failed.
                Compte = AppContext.Context.CurrentAccount;

                UpdateHeaderTitle();

                // An unsuccessful response, or one identical to the last successful data, ends the
                // method here. This also skips the AppPartenaireList notification and the final
                // DisplayDataOnHome message.
                if (!homeInformation.IsSuccessful || _inMemoryData?.IsEqualWith(homeInformation) == true)
                {
                    return;
                }

                // Can't compare lists of differents items (eg List<IMedia> to List<BannerItemViewModel), so we need to compare 1 by 1
                if (homeInformation.CategoriesMarche != null)
                {
                    // Categories are converted to item view models first, so they can be compared
                    // one by one with the current list.
                    var categoriesMarche =
                        homeInformation.CategoriesMarche.Select((categorieMarche) =>
                            new MarcheCategorieItemViewModel(categorieMarche)).ToList();

                    if (!MarcheCategorie.IsEqualWith(categoriesMarche))
                    {
                        MarcheCategorie = categoriesMarche;
                        dataModification = true;
                    }
                }

                if (homeInformation.News != null)
                {
                    var homeNews = homeInformation.News.Select((newsItem) => new NewsItemViewModel(newsItem)).ToList();

                    // News is null before the first load, so that case is replaced without
                    // comparison.
                    if (News == null || !News.IsEqualWith(homeNews))
                    {
                        News = homeNews;
                        dataModification = true;
                    }
                }

                if (homeInformation.BannerBottomList != null)
                {
                    // Only banners without an end date, or ending today or later, are kept. The
                    // comparison is against today's date at midnight, so a banner whose EndDate is
                    // yesterday is dropped and one ending today is kept.
                    var bottomBannersToAdd = homeInformation.BannerBottomList
                        .Where(banner => !banner.EndDate.HasValue || banner.EndDate.Value >= DateTime.Now.Date)
                        .Select((bottomBanner) => new BannerItemViewModel(bottomBanner)).ToList();

                    if (!BottomBanners.ToList().IsEqualWith(bottomBannersToAdd))
                    {
                        BottomBanners.ReplaceRange(bottomBannersToAdd);
                        dataModification = true;
                    }
                }

                if (homeInformation.BannerTopList != null)
                {
                    var topBannersToAdd = homeInformation.BannerTopList
                        .Where(banner => !banner.EndDate.HasValue || banner.EndDate.Value >= DateTime.Now.Date)
                        .Select((topBanner) => new BannerItemViewModel(topBanner)).ToList();

                    if (!TopBanners.ToList().IsEqualWith(topBannersToAdd))
                    {
                        TopBanners.ReplaceRange(topBannersToAdd);
                        dataModification = true;
                    }
                }

                // The middle banner is replaced only when IsEqualWith reports a difference. A
                // missing banner leaves the previous one in place.
                if (homeInformation?.BannerMiddle != null)
                {
                    var banner = new BannerItemViewModel(homeInformation.BannerMiddle);
                    if (!BannerMiddle.IsEqualWith(banner))
                    {
                        BannerMiddle = banner;
                        dataModification = true;
                    }
                }

                // Visibility follows whether the response carries a QELMC banner. When it does,
                // the banner is reassigned and counted as a change without any comparison.
                IsQELMCVisible = homeInformation?.QELMCBanner != null;
                if (IsQELMCVisible)
                {
                    QELMCBanner = new BannerItemViewModel(homeInformation.QELMCBanner);
                    dataModification = true;
                }

                if (homeInformation?.LastTicket != null)
                {
                    // The item receives two commands. Opening the ticket runs GoToLastTicket and
                    // is logged under the LastTicket module, while hiding it runs HideLastTicket.
                    var lastTicket = new LastTicketItemViewModel(homeInformation?.LastTicket, new CommandWithLogging(GoToLastTicket, StatisticsInfo.Modules.LastTicket), new Command(HideLastTicket));

                    LastTicketItem = lastTicket;
                    dataModification = true;
                }

                OnPropertyChanged(nameof(AppPartenaireList));

                if (homeInformation.IsSuccessful)
                {
                    // The successful response becomes the baseline for the next equality check at
                    // the top of this method.
                    _inMemoryData = homeInformation;
                }

                if (homeInformation.IsSuccessful)
                {
                    HomeInformation = homeInformation;
                    dataModification = true;
                }
            }
            catch (Exception exception)
            {
                // Errors are logged, and execution still reaches the final notification check with
                // whatever changes were made before the failure.
                Logger.WriteLog("HomePage - Error while getting HomeInformation data - " + exception);
            }

            if (!getServerData && dataModification)
            {
                Messenger.Default.Send(new DisplayDataOnHome());
            }
        }

        /// <summary>
        /// Fetches and stores referentials through ReferentialsUtils. Compte is replaced when the
        /// != operator reports a difference. Any services or store data counts as a change. Store
        /// data also reloads the current store in AppContext and refreshes the partner
        /// applications.
        /// </summary>
        private async Task LoadReferentialDataAsync(bool getServerData)
        {
            try
            {
                bool dataModification = false;

                var referentials = await ReferentialsUtils.GetAndUpdateReferentials();

                if (referentials != null)
                {
                    if (referentials.Compte != Compte)
                    {
                        Compte = referentials.Compte;
                        dataModification = true;
                    }
                    if (referentials.Services != null)
                    {
                        dataModification = true;
                    }
                    if (referentials.Magasin != null)
                    {
                        dataModification = true;
                        OnPropertyChanged(nameof(AppPartenaireList));
                    }
                    if (referentials.Magasin != null)
                    {
                        await AppContext.Context.ReloadCurrentMagasin();
                        dataModification = true;
                    }
                }

                if (dataModification)
                {
                    Messenger.Default.Send(new DisplayDataOnHome());
                }

                // The new-notification count is fetched on a background task that is not awaited.
                // The callback passed to BatchProxyService may set the count again later, after
                // the returned value has been assigned.
                if (getServerData)
                {
                    Task.Run(async () =>
                    {
                        NewNotificationsCount = await DependencyService.Get<BatchProxyService>().GetNewNotificationsCountAsync((newNotificationsCount) =>
                        {
                            NewNotificationsCount = newNotificationsCount;
                        });
                    }).FireAndForget();
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLog("HomePage - Error while getting Referential data - " + exception);
            }
        }

        /// <summary>
        /// Games come from the server when forced, and from cache otherwise. The list is replaced
        /// only when different. On a cache load DisplayDataOnHome is always sent, and on a server
        /// load only after a change. Any exception is caught and ignored, leaving JeuAccessList as
        /// it was.
        /// </summary>
        private async Task LoadJeuxAccessAsync(bool forceServerData = false)
        {
            try
            {
                CRCCacheService cacheService = DependencyService.Get<CRCCacheService>();
                JeuAccessResponse homeJeuxAccessResponse = null;
                bool dataModification = false;

                if (forceServerData)
                {
                    homeJeuxAccessResponse = await cacheService.FetchAsync<JeuAccessResponse>(ServiceDescriptor.HOME_GAME_ACCESS_LIST, ViewModelCancellationToken);
                }
                else
                {
                    homeJeuxAccessResponse = await cacheService.Get<JeuAccessResponse>(ServiceDescriptor.HOME_GAME_ACCESS_LIST, ViewModelCancellationToken);
                }

                if (homeJeuxAccessResponse.IsSuccessful)
                {
                    var jeuxAccessList = homeJeuxAccessResponse.JeuxResponse.Select(jeu =>
                        new JeuAccessItemViewModel(jeu)).ToList();

                    if (!JeuAccessList.IsEqualWith(jeuxAccessList))
                    {
                        JeuAccessList = jeuxAccessList;
                        dataModification = true;
                    }
                }

                if (!forceServerData || dataModification)
                {
                    Messenger.Default.Send(new DisplayDataOnHome());
                    dataModification = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Without the advantages service or a fidelity card, the count is set to 0, which also
        /// hides the block through the CountAvantage setter. Otherwise both id lists are read from
        /// cache, or from the server when forceServerData is true.
        /// </summary>
        private async Task LoadAvantageInfoAsync(bool forceServerData = false)
        {
            if (!ServiceDescriptor.LISTE_AVANTAGES.IsActivated() || !HasFidelityCard)
            {
                CountAvantage = 0;
                return;
            }

            CRCCacheService cacheService = DependencyService.Get<CRCCacheService>();
            var idsAvantageActivatedResponse = await cacheService.GetOrFetchAsync<IdsAvantageActivatedResponse>(ServiceDescriptor.HOME_AVANTAGES_ACTIFS, ViewModelCancellationToken, null, forceServerData);
            var idsAvantageActivableResponse = await cacheService.GetOrFetchAsync<IdsAvantageActivableResponse>(ServiceDescriptor.HOME_AVANTAGES_AACTIVER, ViewModelCancellationToken, null, forceServerData);

            _idsAvantagesActivatedList = idsAvantageActivatedResponse.IdsAvantagesActivatedList ?? new List<string>();
            _idsAvantagesActivableList = idsAvantageActivableResponse.IdsAvantagesActivableList ?? new List<string>();

            await UpdateAvantageInfoAsync();
        }

        /// <summary>
        /// The count comes from AvantagesManager. The new-advantages banner is wanted when either
        /// comparison returns any id, and is then cancelled if the union of both lists was
        /// bypassed. For example, activated [a,b] and activable [b,c] give the union [a,b,c].
        /// DisplayDataOnHome is always sent at the end.
        /// </summary>
        private async Task UpdateAvantageInfoAsync()
        {
            CountAvantage = await AvantagesManager.Current.GetCountAvantageActivatedListToDisplayAsync(_idsAvantagesActivatedList);

            var isNewAvantagesDisplayRequired = (await AvantagesManager.Current.CompareNewAvantagesActivatedAsync(_idsAvantagesActivatedList)).Any()
                || (await AvantagesManager.Current.CompareNewAvantagesActivableAsync(_idsAvantagesActivableList)).Any();

            if (isNewAvantagesDisplayRequired)
            {
                var newAvantagesList = _idsAvantagesActivatedList.Union(_idsAvantagesActivableList).ToList();
                // if the new avantage should be bypassed, we don't show the banner
                isNewAvantagesDisplayRequired = !await AvantagesManager.Current.IsNewAvantagesDisplayBypassedAsync(newAvantagesList);
            }

            IsNewAvantagesDisplayRequired = isNewAvantagesDisplayRequired;

            Messenger.Default.Send(new DisplayDataOnHome());
        }

        /// <summary>
        /// Records the union of both id lists as bypassed, then reruns UpdateAvantageInfoAsync so
        /// IsNewAvantagesDisplayRequired reflects the stored bypass.
        /// </summary>
        private async Task HideNewAvantagesAsync()
        {
            // We prepare the list of new avantages to bypass
            var newAvantagesList = _idsAvantagesActivableList.Union(_idsAvantagesActivatedList).ToList();

            await AvantagesManager.Current.ByPassNewAvantagesDisplay(newAvantagesList);

            // We update the display on HomePage
            await UpdateAvantageInfoAsync();
        }

        /// <summary>
        /// Without a card the method returns before sending any message, leaving the previous
        /// total. A successful response updates the total and its date, and DisplayDataOnHome is
        /// sent whether or not the call succeeded.
        /// </summary>
        private async Task LoadTotalCarteCadeauAsync(bool forceServerData = false)
        {
            if (!HasFidelityCard)
            {
                return;
            }

            CRCCacheService cacheService = DependencyService.Get<CRCCacheService>();
            var totalValueCarteCadeauResponse = await cacheService.GetOrFetchAsync<TotalValueCarteCadeauResponse>(ServiceDescriptor.COUNT_CARTE_CADEAU, ViewModelCancellationToken, null, forceServerData);

            if (totalValueCarteCadeauResponse.IsSuccessful)
            {
                TotalValueCarteCadeau = totalValueCarteCadeauResponse.Total;
                LastUpdate = totalValueCarteCadeauResponse.LastUpdate;
            }

            Messenger.Default.Send(new DisplayDataOnHome());
        }

        /// <summary>
        /// Passed to the consent SDK as its consent-changed callback. It refreshes the cached
        /// consent data, sends the privacy tag and asks for tracking permission.
        /// </summary>
        private void OnConsentChanged()
        {
            Bill.Business.Services.CacheService.Current.UpdateCacheForOneTrust();
            DependencyService.Get<PrivateDataTagService>().SendRGPDTag();
            DependencyService.Get<Bill.Business.Services.Abstract.IATTManager>().AskAppTrackingIfNeededAndSetSDK();
        }

        /// <summary>
        /// Reacts to account updates and card deletions. The account and greeting always refresh.
        /// The full server reload and the statistics resend happen only once AppContext is
        /// initialised, since the statistics need to know whether the user has a card.
        /// </summary>
        private async Task UpdateForFidelityStateChangedAsync()
        {
            Compte = AppContext.Context.CurrentAccount;

            UpdateHeaderTitle();

            if (AppContext.Context.IsInitialized)
            {
                await LoadDataAsync(true);
                // Need to resend page vue because we need to know if user has fidelity card in statistics
                ResendStatistic();
            }
        }

        /// <summary>
        /// Returns an empty string for a null account. Otherwise it returns the offline label when
        /// IsNetworkConnected is false, and the regular label when it is true.
        /// </summary>
        private string GetFidelityCardAmountLabel(ReferentialClient account)
        {
            if (account == null)
            {
                return string.Empty;
            }

            if (!IsNetworkConnected)
            {
                return account.Fidelity.FidelityCardAmountOfflineLabel;
            }

            return account.Fidelity.FidelityCardAmountLabel;
        }

        /// <summary>
        /// Debounces taps with TapNavigationDelay. _lastTap is updated even when a tap is rejected,
        /// so steady tapping keeps the block going. For example, taps at 0, 1000 and 2000 ms: the
        /// first passes, the second is rejected (1000 &lt; 1550), and the third is rejected too
        /// (1000 since the second).
        /// </summary>
        private bool CanNavigate()
        {
            var currentTap = DateTime.Now;
            var span = (currentTap - _lastTap).TotalMilliseconds;
            _lastTap = currentTap;

            if (span < TapNavigationDelay)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// With an account, the greeting is formatted with its first name; without one, the generic
        /// greeting is used.
        /// </summary>
        private void UpdateHeaderTitle()
        {
            HeaderTitle = Compte != null
                ? string.Format(TextResources.Home_Header_Title, Compte.Infos.FirstName)
                : TextResources.Home_Header_Bonjour;
        }

        /// <summary>
        /// MagasinOpeningStateUpdater recomputes the store's opening state first. The notifications
        /// then make the bindings re-read the updated AppContext values, with MagasinName raised by
        /// name as a string.
        /// </summary>
        private void UpdateHeader()
        {
            MagasinOpeningStateUpdater.Update();

            OnPropertyChanged(nameof(CurrentMagasinStateText));
            OnPropertyChanged(nameof(CurrentMagasinHoraire));
            OnPropertyChanged(nameof(CurrentMagasinIsOpenOrWillOpenToday));
            OnPropertyChanged("MagasinName");
        }

        /// <summary>
        /// Public because the fuel popin calls it back after favourites change. It keeps only
        /// stations with at least one fuel reading and returns early when there are none, leaving
        /// the previous list. For each station, favourites keep their stored order, mapped to the
        /// matching fuel or to a not-available placeholder. For example, favourites [A,B] on a
        /// station selling A and C give [A, B-unavailable].
        /// </summary>
        public async Task UpdateCarburantAsync()
        {
            HasReleverCarburant = AppContext.Context.CurrentMagasin.StationsServices?.Where(carburant =>
                carburant.ReleveCarburants?.Carburants.Any() == true)
            .Any() == true;

            if (!HasReleverCarburant)
            {
                return;
            }

            var carburantFavorisList = await CacheService.Current.GetDataIfExistAsync<List<string>>("CarburantFavorisKey");
            var stationServiceList = new List<CarburantFavorisStationItemViewModel>();

            AppContext.Context.CurrentMagasin.StationsServices?.Where(
                carburant => carburant.ReleveCarburants?.Carburants.Any() == true
            ).ForEach(station => stationServiceList.Add(new CarburantFavorisStationItemViewModel(
                carburantFavorisList?.Select(
                        carburanFavoriTitle => station.ReleveCarburants.Carburants.Any(carburantItem =>
                            carburantItem.Title == carburanFavoriTitle)
                            ? new CarburantFavorisItemViewModel(station.ReleveCarburants.Carburants
                                    .Single(carburantItem => carburantItem.Title == carburanFavoriTitle))
                            : CarburantFavorisItemViewModel.CreateNotAvailableCarburant(carburanFavoriTitle))
                    .ToList(),
                station.ReleveCarburants.Carburants.Select(carburant =>
                    new CarburantFavorisItemViewModel(carburant)).ToList(),
                station.ReleveCarburants.LastDateRevealed,
                string.Format(TextResources.Home_CarburantInconnu_Titre, station.CustomizedName),
                carburantFavorisList?.Any() == true
                )));

            // An identical list leaves the collection and flags untouched and sends no message.
            if (stationServiceList.IsEqualWith(StationServiceList.ToList()))
            {
                return;
            }

            StationServiceList.ReplaceRange(stationServiceList);

            HasFavoriteCarburant = StationServiceList.Where(station => station.HasFavoriteCarburant).Any();
            // Both the single-station flag and the first station are derived from the replaced
            // list, so the view can use a single-station layout when there is one station.
            HasOnlyOneStationService = StationServiceList?.Count == 1;
            if (StationServiceList?.Any() == true)
            {
                StationServiceFirst = StationServiceList.First();
            }

            Messenger.Default.Send(new DisplayDataOnHome());
        }

        /// <summary>
        /// Reads the dismissed ids from cache, treating a missing entry as empty, and shows the
        /// first exceptional hours not dismissed. When all are dismissed, only
        /// HasHoraireExceptionnel turns false; HoraireExceptionnel keeps its last value.
        /// </summary>
        private async Task UpdateHoraireExceptionnelAsync()
        {
            var horaireExceptionnelIdDismiss = await CacheService.Current.GetDataIfExistAsync<List<string>>("HoraireExceptionnelIdsDismissKey");

            horaireExceptionnelIdDismiss = horaireExceptionnelIdDismiss ?? new List<string>();

            var horairesExceptionnel = (AppContext.Context.CurrentMagasin.HorairesExceptionnels ?? new List<HoraireExceptionnelResponse>()).Where(horaireItem =>
                !horaireExceptionnelIdDismiss.Contains(horaireItem.Id)).ToList();

            HasHoraireExceptionnel = horairesExceptionnel.Any();

            if (HasHoraireExceptionnel)
            {
                HoraireExceptionnel = new Horaire(horairesExceptionnel?.First());
            }

            Messenger.Default.Send(new DisplayDataOnHome());
        }

        /// <summary>
        /// The scan permission is resolved before pushing, so the info screen knows whether
        /// scanning is allowed.
        /// </summary>
        private async Task GoToInfoProduitAsync()
        {
            var scanAccessAuthorized = await ScanHelper.CanAccessToScan();
            var scanInfoProduitViewModel = new InfoProduitScanViewModel { CanScan = scanAccessAuthorized };
            NavigationService.Push(scanInfoProduitViewModel, false);
        }

        /// <summary>
        /// The recipes URL is resolved from the service descriptor and opened in a modal web view
        /// tagged with the Recette module.
        /// </summary>
        async Task GoToRecettesAsync()
        {
            var requestUrl = await ServiceDescriptor.MES_RECETTES.GetRequestUrl();
            NavigationService.PushModal(new WebContentModalViewModel(requestUrl, TextResources.Recettes_General_Titre, StatisticsInfo.Modules.Recette), true);
        }

        /// <summary>
        /// Logs the tap, switches to the account tab, then pushes the cagnotte page onto it without
        /// animation.
        /// </summary>
        private void GoToCagnottage()
        {
            _firebaseStatisticService.SendTapOnShowAccountEvent(StatisticsInfo.Modules.Home, ScreenName);
            NavigationService.SelectTab(Tabs.Compte);
            NavigationService.Push<CagnotteViewModel>(isModal: false, isAnimated: false);
        }

        private void GoToMyCard()
        {
            _firebaseStatisticService.SendTapOnShowAccountEvent(StatisticsInfo.Modules.Home, ScreenName);
            NavigationService.SelectTab(Tabs.MaCarte, isAnimated: true);
        }

        /// <summary>
        /// Debounced through CanNavigate. An exception thrown while starting the navigation is
        /// logged and turned into a completed task. A failure inside the returned task reaches the
        /// command instead.
        /// </summary>
        private Task BannerTappedAsync(BannerItemViewModel banner)
        {
            try
            {
                if (!CanNavigate())
                {
                    return Task.CompletedTask;
                }

                return NavigationService.OpenWebUrlAsync(banner.Url, banner.Libelle, banner.OpenInWebview);
            }
            catch (Exception e)
            {
                Logger.WriteLog("HomePage - BannerTapped launch uri: " + e.Message);

                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Statistics are sent without awaiting, so opening the external URL never waits on them.
        /// </summary>
        private Task NavigateToNewsAsync(NewsItemViewModel newsItem)
        {
            SendActuStatisticsAsync(newsItem).FireAndForget();
            return DependencyService.Get<LinkService>().OpenWebExternalUrl(newsItem.UrlNavigation);
        }

        /// <summary>
        /// Does nothing unless the statistics service is activated. Otherwise it posts the news id
        /// and the current time.
        /// </summary>
        private Task SendActuStatisticsAsync(NewsItemViewModel newsItem)
        {
            if (!ServiceDescriptor.ADD_STATS.IsActivated())
            {
                return Task.CompletedTask;
            }
            var addActuStatisticsPayload = new StatisticsActuPayload
            {
                DateStat = DateTime.Now,
                IdActu = newsItem.Id
            };

            return DependencyService.Get<Business.Services.Http.HttpService>().Post<Business.Services.Http.GenericResponse>(ServiceDescriptor.ADD_STATS_ACTU, addActuStatisticsPayload);
        }

        /// <summary>
        /// A navigation URL takes priority over the image. An item with neither does nothing.
        /// </summary>
        private Task TapImageAsync(NewsItemViewModel tappedNews)
        {
            if (tappedNews.HasUrlNavigation)
            {
                return DependencyService.Get<LinkService>().OpenWebExternalUrl(tappedNews.UrlNavigation);
            }
            else if (tappedNews.GotImage)
            {
                return DependencyService.Get<NavigationService>().PushPopupAsync(new ImagePopupViewModel(tappedNews.UrlImage));
            }
            return Task.CompletedTask;
        }

        private void GoToAvantages()
        {
            NavigationService.SelectTab(Tabs.Avantages);
        }

        /// <summary>
        /// The advantages tab is selected first, so the activated list is pushed onto that tab's
        /// stack.
        /// </summary>
        private void GoToAvantagesActivated()
        {
            GoToAvantages();
            NavigationService.Push<AvantagesActivatedListViewModel>();
        }

        private void GoToCarteCadeau()
        {
            NavigationService.SelectTab(Tabs.Compte);
            NavigationService.Push<CarteCadeauListViewModel>();
        }

        private void GoToSelectedMarche(int categoryId)
        {
            var laSelectionMarchePage = new MarcheSelectionViewModel();
            // The category id is passed as a string parameter named "idcategorie".
            laSelectionMarchePage.AddParameter("idcategorie", categoryId.ToString());
            NavigationService.Push(laSelectionMarchePage, false);
        }

        private void GoToLastTicket()
        {
            // The deeplink is stored under LastTicketDeeplinkKey before navigating.
            CacheService.Current.AddValueString("LastTicketDeeplinkKey", LastTicketItem.TicketDeeplink);

            NavigationService.NavigateFromLink(LastTicketItem.TicketDeeplink);
        }

        /// <summary>
        /// The dismiss count is read from cache, with a missing or empty value counting as 0. Below
        /// the threshold a popup explains the action, and the counter is increased only when the
        /// user validates it. At or above the threshold the frame updates directly.
        /// </summary>
        private void HideLastTicket()
        {
            var countDismissString = CacheService.Current.GetStringValueIfExist("CountDismissTicketKey");

            var countDismiss = 0;
            if (!string.IsNullOrEmpty(countDismissString))
            {
                countDismiss = int.Parse(countDismissString);
            }

            if (countDismiss < ThresholdForStopShowingPopinLastTicket)
            {
                MessageHelper.DisplayInformation(
                    TextResources.Home_DernierTicket_Titre,
                    TextResources.Home_DernierTicket_Message,
                    TextResources.Home_DernierTicket_Validation,
                    () =>
                    {
                        CacheService.Current.AddValueString("CountDismissTicketKey", ++countDismiss);

                        UpdateLastTicketFrame();
                    });
            }
            else
            {
                UpdateLastTicketFrame();
            }
        }

        /// <summary>
        /// Stores the current deeplink under LastTicketDeeplinkKey and re-raises LastTicketItem, so
        /// the bound frame re-evaluates, then asks the home view to redraw.
        /// </summary>
        private void UpdateLastTicketFrame()
        {
            CacheService.Current.AddValueString("LastTicketDeeplinkKey", LastTicketItem.TicketDeeplink);

            OnPropertyChanged(nameof(LastTicketItem));
            Messenger.Default.Send(new DisplayDataOnHome());
        }

        /// <summary>
        /// Skipped while the notification answer is pending or once the displayed flag exists in
        /// cache. If a popup is open, the tutorial waits for that popup's Disappearing event, and
        /// the local handler unsubscribes itself after pushing the modal. With no popup it runs at
        /// once.
        /// </summary>
        internal void DisplayNavigationTutorial()
        {
            if (_isNotificationAnswerExpected)
            {
                return;
            }
            if (CacheService.Current.GetStringValueIfExist("HasNavigationTutorialBeenDisplayed") != null)
            {
                return;
            }

            var currentPopup = PopupNavigation.Instance.PopupStack.FirstOrDefault();

            void OnPopupDisappearing(object sender, EventArgs e)
            {
                CancelOperationsOnNextDisappearing = false;

                var viewModel = new NavigationTutorialViewModel(false);

                NavigationService.PushModal(viewModel, true);

                if (currentPopup != null)
                {
                    currentPopup.Disappearing -= OnPopupDisappearing;
                }
            }

            if (currentPopup != null)
            {
                currentPopup.Disappearing += OnPopupDisappearing;
                return;
            }

            OnPopupDisappearing(this, EventArgs.Empty);
        }

        /// <summary>
        /// With no stored favourites, all fuels are passed unchanged. Otherwise each item's
        /// IsSelected is set from the favourites, which changes the station's own item view models.
        /// The callback reruns UpdateCarburantAsync, so the home list reflects the new choice.
        /// </summary>
        private async Task GoToSelectCarburantAsync(CarburantFavorisStationItemViewModel itemViewModel)
        {
            var carburantFavorisList = await CacheService.Current.GetDataIfExistAsync<List<string>>("CarburantFavorisKey");

            if (carburantFavorisList == default || !carburantFavorisList.Any())
            {
                await NavigationService.PushPopupAsync(new CarburantSelectPopinViewModel
                {
                    Carburants = itemViewModel.AllCarburantItemViewModels,
                    OnCarburantFavorisUpdated = () => UpdateCarburantAsync(),
                    LastDateReleaved = itemViewModel.LastDateReleaved
                });
            }
            else
            {
                await NavigationService.PushPopupAsync(new CarburantSelectPopinViewModel
                {
                    Carburants = itemViewModel.AllCarburantItemViewModels.Select(carburantItem =>
                    {
                        carburantItem.IsSelected = carburantFavorisList.Contains(carburantItem.Title);
                        return carburantItem;
                    }).ToList(),
                    OnCarburantFavorisUpdated = () => UpdateCarburantAsync(),
                    LastDateReleaved = itemViewModel.LastDateReleaved
                });
            }
        }

        /// <summary>
        /// Appends the id to the dismissed list, creating the list on first use, then persists it
        /// and recomputes the banner. An id already present is added again, and Contains still
        /// matches it.
        /// </summary>
        private async Task HideHorairesExceptionnelAsync(string id)
        {
            var horaireExceptionnelIdDismiss = await CacheService.Current.GetDataIfExistAsync<List<string>>("HoraireExceptionnelIdsDismissKey");
            if (horaireExceptionnelIdDismiss == null)
            {
                horaireExceptionnelIdDismiss = new List<string> { id };
            }
            else
            {
                horaireExceptionnelIdDismiss.Add(id);
            }
            await CacheService.Current.AddDataAsync("HoraireExceptionnelIdsDismissKey", horaireExceptionnelIdDismiss);

            await UpdateHoraireExceptionnelAsync();
        }

        private void GoToApplication(PartenaireItemViewModel partenaire)
        {
            // Both the redirect URL and the app URL go to LinkService.OpenStoreUrl.
            DependencyService.Get<LinkService>().OpenStoreUrl(partenaire.RedirectURL, partenaire.AppURL);
        }

        private void ShowAllProspectus()
        {
            NavigationService.SelectTab(Tabs.Catalogues);
        }

        private void ShowMaSelection()
        {
            NavigationService.Push(new MaSelectionListViewModel());
        }

        private void GoToNotificationsCenter()
        {
            NavigationService.Push<NotificationCenterViewModel>();
        }

        private void ShowScanAchat()
        {
            NavigationService.PushModal<ScanAchatViewModel>();
        }

        private void ShowFileAttente()
        {
            NavigationService.Push<FilesAttenteViewModel>();
        }

        private void GoToMemo()
        {
            NavigationService.Push<ListeMemoViewModel>();
        }

        private void GoToMagasin()
        {
            NavigationService.Push<MagasinViewModel>();
        }

        private void GoToMagasinFromHoraireExceptionnel()
        {
            NavigationService.Push(new MagasinViewModel(StatisticsInfo.Modules.Magasin));
        }

        private void GoToMarcheSelection()
        {
            NavigationService.Push<MarcheSelectionViewModel>();
        }

        /// <summary>
        /// Removes every message registration for this instance plus the string-token handler,
        /// pairing with the registrations made in OnAppearing.
        /// </summary>
        protected override void OnDisappearing()
        {
            Messenger.Default.Unregister(this);
            Messenger.Default.Unregister<string>("ConnectivityChanged");
            base.OnDisappearing();
        }
    }
}
