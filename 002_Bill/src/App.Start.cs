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

            // Consent (OneTrust)

            // Log in, loyalty card link, forgotten code, session re-login
            viewFactory.Register<ViewModels.Compte.Login.PreLoginViewModel, Views.Compte.Login.PreLoginPage>();
            viewFactory.Register<ViewModels.Compte.Login.LoginViewModel, Views.Compte.Login.LoginPage>();
            viewFactory.Register<ViewModels.Compte.Login.PrimeTelechargementViewModel, Views.Compte.Login.PrimeTelechargementPopupPage>();
            viewFactory.Register<ViewModels.Compte.Login.RefreshFidelityCardViewModel, Views.Compte.Login.RefreshFidelityCardPage>();
            viewFactory.Register<ViewModels.Compte.ResetPassword.ResetPasswordFidelityCardViewModel, Views.Compte.ResetPassword.ResetPasswordFidelityCardPage>();
            viewFactory.Register<ViewModels.Compte.Incitation.IncitationFidInputViewModel, Views.Compte.Incitation.IncitationFidInputPopupPage>();

            // Loyalty card creation
            viewFactory.Register<ViewModels.CreationFid.UserInformationStepViewModel, Views.CreationFid.UserInformationStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.GeopostalInputViewModel, Views.CreationFid.GeopostalInputPageModal>();
            viewFactory.Register<ViewModels.CreationFid.ContactStepViewModel, Views.CreationFid.ContactStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.PCEStepViewModel, Views.CreationFid.PCEStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.PasswordStepViewModel, Views.CreationFid.PasswordStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.ConfirmationCreationViewModel, Views.CreationFid.ConfirmationCreationPageModal>();

            // My card, savings pot, personal data
            viewFactory.Register<ViewModels.MaCarte.FidelityCardViewModel, Views.MaCarte.FidelityCardPage>();
            viewFactory.Register<ViewModels.MaCarte.Fullscreen.FullscreenFidelityCardViewModel, Views.MaCarte.Fullscreen.FullscreenFidelityCardView>(Tabs.Accueil, ViewFactory.CardStatus.WithCard, Tabs.Accueil.RootLink + "/macarte");
            viewFactory.Register<ViewModels.Compte.CheckSecret.CheckSecretFidelityCardViewModel, Views.Compte.CheckSecret.CheckSecretFidelityCardPage>();
            viewFactory.Register<ViewModels.Compte.Cagnotte.CagnotteViewModel, Views.Compte.Cagnotte.CagnottePage>();
            viewFactory.Register<ViewModels.Compte.Cagnotte.DecagnottageHistoryViewModel, Views.Compte.Cagnotte.DecagnottageHistoryPage>();
            viewFactory.Register<ViewModels.Divers.TutoHtmlLabelModalViewModel, Views.Divers.TutoHtmlLabelPageModal>();
            viewFactory.Register<ViewModels.Compte.PersonalData.ModifyPersonalDataViewModel, Views.Compte.PersonalData.ModifyPersonalDataPage>();
            viewFactory.Register<ViewModels.Compte.PersonalData.VerifyPasswordModifyPersonalDataViewModel, Views.Compte.PersonalData.VerifyPasswordModifyPersonalDataPopupPage>();

            // Preferences, settings, opt-ins, legal documents
            viewFactory.Register<ViewModels.Preferences.PreferencesViewModel, Views.Preferences.PreferencesPage>();
            viewFactory.Register<ViewModels.PCE.OptinValidationViewModel, Views.PCE.OptinValidationView>();
            viewFactory.Register<ViewModels.Compte.InformationsLegalesViewModel, Views.Compte.InformationsLegalesPage>();
            viewFactory.Register<ViewModels.CGU.TermsAndCondtionsViewModel, Views.CGU.TermsAndCondtionsPage>();
            viewFactory.Register<ViewModels.CGU.TermsAndCondtionsModalViewModel, Views.CGU.TermsAndCondtionsPageModal>();
            viewFactory.Register<ViewModels.CGU.TermsAndCondtionsServerViewModel, Views.CGU.TermsAndCondtionsServerPage>();

            // Account hub

            // Guided tour, support page
            viewFactory.Register<ViewModels.AlloTormelia.AlloTormeliaDataViewModel, UI.Settings.AlloTormeliaDataView>();

            // Home
            viewFactory.Register<Bill.ViewModels.Home.HomeViewModel, Bill.UI.Home.HomeView>(Tabs.Accueil, ViewFactory.CardStatus.All, Tabs.Accueil.RootLink);
            viewFactory.Register<Bill.ViewModels.Home.HomeNews.NewsPopupViewModel, Bill.Views.Home.HomeNews.NewsPopup>();

            // Fuel
            viewFactory.Register<Bill.ViewModels.Home.HomeCarburant.CarburantSelectPopinViewModel, Bill.Views.Home.HomeCarburant.CarburantSelectPopinView>();

            // Store: information, change, plan, partners, chat
            viewFactory.Register<Bill.ViewModels.Magasin.MagasinViewModel, Bill.Views.Magasin.MagasinPage>(null, ViewFactory.CardStatus.All, Bill.ViewModels.Magasin.MagasinViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Magasin.ItineraryViewModel, Bill.Views.Magasin.ItineraryView>();
            viewFactory.Register<Bill.ViewModels.Magasin.MagasinListViewModel, Bill.Views.Magasin.MagasinListView>();
            viewFactory.Register<Bill.ViewModels.Magasin.MagasinListMapViewModel, Bill.Views.Magasin.MagasinListMapView>();
            viewFactory.Register<Bill.ViewModels.Magasin.Plan.List.PlanHomeListViewModel, Bill.Views.Magasin.Plan.List.PlanHomeListView>();
            viewFactory.Register<Bill.ViewModels.Magasin.Plan.List.PlanItemsListViewModel, Bill.Views.Magasin.Plan.List.PlanItemsListView>();
            viewFactory.Register<Bill.ViewModels.Magasin.Plan.PlanViewModel, Bill.Views.Magasin.Plan.PlanView>();
            viewFactory.Register<Bill.ViewModels.Magasin.ConceptViewModel, Bill.Views.Magasin.Concept.ConceptPage>();
            viewFactory.Register<Bill.ViewModels.Magasin.SiteEnseigneListViewModel, Bill.Views.Magasin.SiteEnseigneListPage>();
            viewFactory.Register<Bill.ViewModels.Magasin.ChatClient.ChatClientViewModel, Bill.UI.Magasin.ChatClient.ChatClientView>();

            // Queue tickets
            viewFactory.Register<Bill.ViewModels.FileAttente.FilesAttenteViewModel, Bill.UI.FileAttente.FilesAttenteView>(null, ViewFactory.CardStatus.All, Bill.ViewModels.FileAttente.FilesAttenteViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.FileAttente.FilesAttenteDetailViewModel, Bill.Views.FileAttente.FileAttenteDetailView>();

            // Self-scanning, product scan, product sheet
            viewFactory.Register<Bill.ViewModels.ScanAchat.ScanAchatViewModel, Bill.Views.ScanAchat.ScanAchatWebPage>();

            // Offers

            // Catalogues and departments

            // My selection, the market

            // Shopping list

            // Web content (recipes, ticketing)

            // Gift cards

            // Receipts and invoices

            // Appointments

            // After-sales cases

            // Games

            // Notifications

            // Coupons, purchase vouchers, fast pass, budget, links, advantages history, More

            // Maintenance
        }
    }
}
