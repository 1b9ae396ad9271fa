using Bill.Business.Services;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Services.StoreReview;
using Bill.Services;
using Bill.UI.ModeNormal;
using Bill.UI.OnBoarding;
using Bill.UI.TabControl;
using Bill.ViewModels.OnBoarding;
using Bill.Views.OnBoarding;
using Xamarin.Forms;

namespace Bill
{
    /// <summary>
    /// The program's start: the app's own services, the screens (view model, view and links) and
    /// the first page.
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// The platform head registers its device services (IDeviceInfo, IStatusBarService ...)
        /// before it makes the App.
        /// </summary>
        public App()
        {
            InitializeComponent();

            DependencyService.Register<CRCCacheService>();
            DependencyService.Register<HttpService>();
            DependencyService.Register<HeaderMiddleware>();
            DependencyService.Register<NavigationService>();
            DependencyService.Register<ViewFactory>();
            DependencyService.Register<FirebaseStatisticService>();
            DependencyService.Register<StatisticsService>();
            DependencyService.Register<DeviceInfoService>();
            DependencyService.Register<BatchProxyService>();
            DependencyService.Register<NotificationService>();
            DependencyService.Register<LinkService>();
            DependencyService.Register<LocalDataService>();
            DependencyService.Register<StoreReviewClient>();
            DependencyService.Register<BrareRioService>();
            DependencyService.Register<ScanService>();
            DependencyService.Register<PrivateDataTagService>();
            DependencyService.Register<GeolocationPopinService>();

            var viewFactory = DependencyService.Get<ViewFactory>();
            if (viewFactory.IsNotLoaded())
            {
                RegisterViews(viewFactory);
            }

            InitializeLoginStateUi();
            InitializeGeneralMaintenance();
        }

        /// <summary>
        /// HttpService's session callbacks (re-login of the card, logout) shown by the screens:
        /// App.LoginState.cs, built once LoginStateUiHandler and its screens are.
        /// </summary>
        partial void InitializeLoginStateUi();

        /// <summary>
        /// HttpService's outage callback (HTTP 503) shown by the maintenance popup:
        /// App.Maintenance.cs, built once GeneralMaintenanceHandler and its popup are.
        /// </summary>
        partial void InitializeGeneralMaintenance();

        /// <summary>
        /// First start (no store chosen yet, or no environment): the onboarding. Otherwise the
        /// context of the chosen store is loaded and the tabs are shown.
        /// </summary>
        protected override async void OnStart()
        {
            // Made here: with no app version kept (a first start), the context clears what an
            // earlier install left in the secure storage. The version is then kept, so a later
            // start finds the chosen store and InitializeAsync can tell an update.
            var appContext = AppContext;
            // The app starts in the foreground; OnSleep/OnResume and the tab page's later
            // appearances follow it (the queue tickets' refresh runs only in the foreground).
            appContext.IsInForeground = true;
            if (CacheService.Current.GetMobileVersion() == null)
            {
                CacheService.Current.UpdateCurrentCacheMobileVersion();
            }

            var navigationService = DependencyService.Get<NavigationService>();
            if (!await appContext.IsDataContextReadyAsync())
            {
                navigationService.DisplayOnBoarding();
                return;
            }

            await appContext.InitializeAsync();
            appContext.Load();
            navigationService.DisplayMainTabs();
        }

        /// <summary>
        /// A link the system hands to the app (an Android intent with a link): opened as the app's
        /// own links are.
        /// </summary>
        protected override void OnAppLinkRequestReceived(System.Uri uri)
        {
            DependencyService.Get<NavigationService>().NavigateFromLink(uri.ToString());
        }

        protected override void OnSleep()
        {
            AppContext.IsInForeground = false;
        }

        protected override void OnResume()
        {
            AppContext.IsInForeground = true;
        }

        /// <summary>
        /// Each screen's view model with its view, the tab a link to it opens in, the card status
        /// the link needs and the link templates. One block per area.
        /// </summary>
        private static void RegisterViews(ViewFactory viewFactory)
        {
            // Start and main tab host
            viewFactory.Register<MainTabControlViewModel, MainTabControlView>();

            // Onboarding
            viewFactory.Register<OnBoardingPresentationViewModel, OnBoardingPresentationView>();

            // Store selection (onboarding)
            viewFactory.Register<OnBoardingSelectMagasinViewModel, OnBoardingSelectMagasinView>();

            // Every other area: its own file App.Views.<Area>.cs (a partial method below), built as
            // soon as its screens are; an area whose file is not built yet registers nothing.
            RegisterConsentViews(viewFactory);
            RegisterLoginViews(viewFactory);
            RegisterCardCreationViews(viewFactory);
            RegisterMyCardViews(viewFactory);
            RegisterPreferencesViews(viewFactory);
            RegisterAccountViews(viewFactory);
            RegisterTourAndSupportViews(viewFactory);
            RegisterHomeViews(viewFactory);
            RegisterFuelViews(viewFactory);
            RegisterStoreViews(viewFactory);
            RegisterQueueViews(viewFactory);
            RegisterScanViews(viewFactory);
            RegisterOffersViews(viewFactory);
            RegisterCataloguesViews(viewFactory);
            RegisterSelectionAndMarketViews(viewFactory);
            RegisterShoppingListViews(viewFactory);
            RegisterWebContentViews(viewFactory);
            RegisterGiftCardsViews(viewFactory);
            RegisterReceiptsViews(viewFactory);
            RegisterAppointmentsViews(viewFactory);
            RegisterAfterSalesViews(viewFactory);
            RegisterGamesViews(viewFactory);
            RegisterNotificationsViews(viewFactory);
            RegisterVouchersViews(viewFactory);
            RegisterMaintenanceViews(viewFactory);
        }

        /// <summary>Consent (OneTrust): App.Views.Consent.cs.</summary>
        static partial void RegisterConsentViews(ViewFactory viewFactory);

        /// <summary>Log in, loyalty card link, forgotten code, session re-login: App.Views.Login.cs.</summary>
        static partial void RegisterLoginViews(ViewFactory viewFactory);

        /// <summary>Loyalty card creation: App.Views.CardCreation.cs.</summary>
        static partial void RegisterCardCreationViews(ViewFactory viewFactory);

        /// <summary>My card, savings pot, personal data: App.Views.MyCard.cs.</summary>
        static partial void RegisterMyCardViews(ViewFactory viewFactory);

        /// <summary>Preferences, settings, opt-ins, legal documents: App.Views.Preferences.cs.</summary>
        static partial void RegisterPreferencesViews(ViewFactory viewFactory);

        /// <summary>Account hub: App.Views.Account.cs.</summary>
        static partial void RegisterAccountViews(ViewFactory viewFactory);

        /// <summary>Guided tour, support page: App.Views.TourAndSupport.cs.</summary>
        static partial void RegisterTourAndSupportViews(ViewFactory viewFactory);

        /// <summary>Home: App.Views.Home.cs.</summary>
        static partial void RegisterHomeViews(ViewFactory viewFactory);

        /// <summary>Fuel: App.Views.Fuel.cs.</summary>
        static partial void RegisterFuelViews(ViewFactory viewFactory);

        /// <summary>Store: information, change, plan, partners, chat: App.Views.Store.cs.</summary>
        static partial void RegisterStoreViews(ViewFactory viewFactory);

        /// <summary>Queue tickets: App.Views.Queue.cs.</summary>
        static partial void RegisterQueueViews(ViewFactory viewFactory);

        /// <summary>Self-scanning, product scan, product sheet: App.Views.Scan.cs.</summary>
        static partial void RegisterScanViews(ViewFactory viewFactory);

        /// <summary>Offers: App.Views.Offers.cs.</summary>
        static partial void RegisterOffersViews(ViewFactory viewFactory);

        /// <summary>Catalogues and departments: App.Views.Catalogues.cs.</summary>
        static partial void RegisterCataloguesViews(ViewFactory viewFactory);

        /// <summary>My selection, the market: App.Views.SelectionAndMarket.cs.</summary>
        static partial void RegisterSelectionAndMarketViews(ViewFactory viewFactory);

        /// <summary>Shopping list: App.Views.ShoppingList.cs.</summary>
        static partial void RegisterShoppingListViews(ViewFactory viewFactory);

        /// <summary>Web content (recipes, ticketing): App.Views.WebContent.cs.</summary>
        static partial void RegisterWebContentViews(ViewFactory viewFactory);

        /// <summary>Gift cards: App.Views.GiftCards.cs.</summary>
        static partial void RegisterGiftCardsViews(ViewFactory viewFactory);

        /// <summary>Receipts and invoices: App.Views.Receipts.cs.</summary>
        static partial void RegisterReceiptsViews(ViewFactory viewFactory);

        /// <summary>Appointments: App.Views.Appointments.cs.</summary>
        static partial void RegisterAppointmentsViews(ViewFactory viewFactory);

        /// <summary>After-sales cases: App.Views.AfterSales.cs.</summary>
        static partial void RegisterAfterSalesViews(ViewFactory viewFactory);

        /// <summary>Games: App.Views.Games.cs.</summary>
        static partial void RegisterGamesViews(ViewFactory viewFactory);

        /// <summary>Notifications: App.Views.Notifications.cs.</summary>
        static partial void RegisterNotificationsViews(ViewFactory viewFactory);

        /// <summary>Coupons and the fast pass: App.Views.Vouchers.cs.</summary>
        static partial void RegisterVouchersViews(ViewFactory viewFactory);

        /// <summary>Maintenance: App.Views.Maintenance.cs.</summary>
        static partial void RegisterMaintenanceViews(ViewFactory viewFactory);
    }
}
