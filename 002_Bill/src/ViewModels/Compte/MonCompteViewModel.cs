/*
 * Backs the account screen: it shows the app version and calls a server features service to decide
 * whether the appointments and after-sales entries are visible. It also exposes one command per
 * destination page. Navigation commands only push pages or select tabs, and some send a statistics
 * event first. Card logout and account deletion follow the same steps: confirm, check
 * connectivity, post to the service while IsLoading is raised, and on success run
 * ClearAccountAsync, which resets app services and referentials and returns navigation to the home
 * tab.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Compte;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.Core.Commands;
using Bill.ViewModels.AlloTormelia;
using Bill.ViewModels.CarteCadeau;
using Bill.ViewModels.CGU;
using Bill.ViewModels.Compte.Cagnotte;
using Bill.ViewModels.Compte.PersonalData;
using Bill.ViewModels.Preferences;
using Bill.ViewModels.PriseRendezVous.MesRendezVous;
using Bill.ViewModels.SAV;
using Bill.ViewModels.Tickets;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Bill.Business.Resources.TextResources;
using Bill.UI.TabControl;

namespace Bill.ViewModels.Compte
{
    public class MonCompteViewModel : PageViewModelBase
    {
        #region Keys

        internal const string RootLink = "compte";
        internal const string PCEStep2Key = "PCEStep2";
        internal const string PCEStepFinalKey = "PCEStepFinal";

        #endregion

        #region Fields

        /// <summary>
        /// These services are resolved from DependencyService once, when the view model is created,
        /// and kept for its lifetime.
        /// </summary>
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService =
            DependencyService.Get<IFirebaseAnalyticsService>();

        private readonly FirebaseStatisticService _firebaseStatisticService =
            DependencyService.Get<FirebaseStatisticService>();

        private readonly StatisticsService _statisticService =
            DependencyService.Get<StatisticsService>();

        private readonly DeviceInfoService _deviceInfoService =
            DependencyService.Get<DeviceInfoService>();

        private bool _isRendezVousLoading;
        private bool _isRendezVousVisible;
        private bool _isSAVVisible;

        #endregion

        #region Constructor

        public MonCompteViewModel()
            : base(
                  StatisticsInfo.Modules.Account,
                  Business.Services.BatchProxyService.TrackView.MonCompte)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Runs each time the page appears, so the feature flags are fetched from the server on
        /// every visit rather than read from the cache.
        /// </summary>
        public override async Task OnAppearingAsync()
        {
            try
            {
                // Raising a change for the expression-bodied LogoutFidelityCardCommand makes
                // bindings read it again, and they receive a freshly built Command.
                OnPropertyChanged(nameof(LogoutFidelityCardCommand));
                // Both entries start visible and stay visible when the feature call fails, because
                // only a successful response overwrites them.
                IsRendezVousVisible = true;
                IsSAVVisible = true;

                IsRendezVousLoading = true;

                var featureResponse = await DependencyService
                    .Get<CRCCacheService>()
                    .FetchAsync<MonCompteFeaturesResponse>(
                        ServiceDescriptor.MON_COMPTE_GET_FONCTIONALITES_DISPONIBLES,
                        ViewModelCancellationToken);

                if (featureResponse.IsSuccessful)
                {
                    IsRendezVousVisible = featureResponse.IsPriseRendezVousAvailable;
                    IsSAVVisible = featureResponse.IsSAVAvailable;
                }
            }
            finally
            {
                // In finally, so the loading flag clears even if the fetch throws or is cancelled.
                IsRendezVousLoading = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read from the device info service on every get, with "V " in front.
        /// </summary>
        public string AppVersion => "V " + _deviceInfoService.GetAppVersion();

        public bool IsRendezVousLoading
        {
            get => _isRendezVousLoading;
            set => SetDataBoundProperty(ref _isRendezVousLoading, value);
        }

        public bool IsRendezVousVisible
        {
            get => _isRendezVousVisible;
            set => SetDataBoundProperty(ref _isRendezVousVisible, value);
        }

        public bool IsSAVVisible
        {
            get => _isSAVVisible;
            set => SetDataBoundProperty(ref _isSAVVisible, value);
        }


        #endregion

        #region Commands

        /// <summary>
        /// Every command property below is expression-bodied, so each read creates a new command
        /// object.
        /// </summary>
        public Command GoToMyCardCommand
            => new Command(GoToMyCard);

        public Command GoToPreferencesCommand
            => new Command(GoToPreferences);

        public Command GoToAlloTormeliaCommand
            => new Command(GoToAlloTormelia);

        public Command GoToLegalInformationsCommand
            => new Command(GoToTermsAndConditions);

        public Command GoToNavigationTutorialCommand
            => new Command(GoToNavigationTutorial);

        public Command GoToCagnotteCommand
            => new Command(GoToCagnotte);

        public Command GoToTicketsCommand
            => new Command(GoToTickets);

        public Command GoToCartesCadeauxCommand
            => new Command(GoToCartesCadeaux);

        public Command GotoPersonalDataCommand
            => new Command(GoToPersonalData);

        /// <summary>
        /// Unlike the plain commands, these two are built with a statistics module passed next to
        /// the action.
        /// </summary>
        public CommandWithLogging GotoRendezVousCommand
            => new CommandWithLogging(
                GotoRendezVous,
                StatisticsInfo.Modules.PriseRendezVousMesRendezVous);

        public CommandWithLogging GotoSAVCommand
            => new CommandWithLogging(
                GotoSAV,
                StatisticsInfo.Modules.SAV);

        public Command LogoutFidelityCardCommand
            => new Command(LogoutFidelityCard);

        public CommandAsync DeleteAccountCommand
            => new CommandAsync(DeleteAccountAsync);

        #endregion

        #region Commands methods

        private void GoToMyCard()
        {
            // The tap event is sent before the tab switch, with the account module and this
            // screen's name.
            _firebaseStatisticService.SendTapOnShowAccountEvent(StatisticsInfo.Modules.Account, ScreenName);
            NavigationService.SelectTab(Tabs.MaCarte);
        }

        private void GoToPreferences()
        {
            NavigationService.Push<PreferencesViewModel>();
        }

        private void GoToAlloTormelia()
        {
            NavigationService.Push<AlloTormeliaDataViewModel>();
        }

        private void GoToTermsAndConditions()
        {
            NavigationService.Push<InformationsLegalesViewModel>();
        }

        private void GoToNavigationTutorial()
        {
            // The tutorial view model receives true and the tutorial module, and it is shown
            // modally rather than pushed.
            var pageToDisplay = new NavigationTutorial.NavigationTutorialViewModel(
                true,
                StatisticsInfo.Modules.Tutorial);

            NavigationService.PushModal(pageToDisplay);
        }

        private void GoToCagnotte()
        {
            NavigationService.Push<CagnotteViewModel>();
        }

        private void GoToTickets()
        {
            NavigationService.Push<TicketsTabsViewModel>();
        }

        private void GoToCartesCadeaux()
        {
            NavigationService.Push<CarteCadeauListViewModel>();
        }

        private void GoToPersonalData()
        {
            NavigationService.Push<ModifyPersonalDataViewModel>();
        }

        private void GotoRendezVous()
        {
            var pageToDisplay = new MesRendezVousViewModel();
            NavigationService.Push(pageToDisplay);
        }

        private void GotoSAV()
        {
            var pageToDisplay = new ListDossierViewModel();

            NavigationService.Push(pageToDisplay);
        }

        private void LogoutFidelityCard()
        {
            // The confirmation callback is synchronous, so it starts the async logout and leaves
            // it running with FireAndForget. The callback's bool says whether the user confirmed.
            MessageHelper.DisplayConfirmation(
                Compte_Deconnecter_Titre,
                Compte_Deconnecter_Description,
                response => LogoutFidelityCardAsync(response).FireAndForget(),
                Compte_Deconnecter_Ok,
                Commun_PopUp_Annuler);
        }

        /// <summary>
        /// A cancel returns at once, and offline shows an error and stops. Otherwise the card
        /// disconnection is posted, and only on success is local account state cleared and then the
        /// disconnect statistic recorded.
        /// </summary>
        private async Task LogoutFidelityCardAsync(bool confirmation)
        {
            try
            {
                if (!confirmation)
                {
                    return;
                }

                if (!IsNetworkConnected)
                {
                    MessageHelper.DisplayError(
                        Commun_PopUp_Desole,
                        Commun_PasDeConnexion_Description);

                    return;
                }

                IsLoading = true;

                var deleteCardResponse = await DependencyService
                    .Get<HttpService>()
                    .Post<GenericResponse>(
                        ServiceDescriptor.MON_COMPTE_DECONNECTER_CARTE_FID);

                if (deleteCardResponse.IsSuccessful)
                {
                    await ClearAccountAsync();

                    _statisticService.AddStatistic(StatisticsInfo.Modules.Disconnect, true);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns that happen before
                // IsLoading was set.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Two successive alerts must both be accepted before anything is sent; declining either
        /// one returns before the network check.
        /// </summary>
        private async Task DeleteAccountAsync()
        {
            try
            {
                var result2 = await Application.Current.MainPage.DisplayAlert(Compte_SupprimerCarte_Titre, Compte_SupprimerCarte_Description, Compte_SupprimerCarte_Ok, Commun_PopUp_Annuler);
                if (!result2)
                {
                    return;
                }

                var result = await Application.Current.MainPage.DisplayAlert(Compte_ConfirmationSupprimerCarte_Titre, Compte_ConfirmationSupprimerCarte_Description, Compte_SupprimerCarte_Ok, Commun_PopUp_Annuler);
                if (!result)
                {
                    return;
                }

                // Connectivity is checked only after both confirmations, so an offline user still
                // sees both alerts first.
                if (!IsNetworkConnected)
                {
                    MessageHelper.DisplayError(
                        Commun_PopUp_Desole,
                        Commun_PasDeConnexion_Description);

                    return;
                }

                IsLoading = true;

                var accountResponse = await DependencyService
                    .Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_SUPPRIMER_CARTE);

                // No branch handles a failed response; the method simply falls through to finally.
                if (accountResponse.IsSuccessful)
                {
                    // Here the statistic is recorded before the account is cleared, whereas logout
                    // records it after clearing.
                    _statisticService.AddStatistic(StatisticsInfo.Modules.SupprCompte, true);
                    await ClearAccountAsync();
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Steps run in this order: services are cleared for logout, referentials are reloaded, the
        /// analytics card id property is blanked, then navigation selects the home tab and resets
        /// the Avantages tab stack to its root.
        /// </summary>
        private async Task ClearAccountAsync()
        {
            await AppContext.Context.ClearServicesOnLogoutAsync();
            await ReferentialsUtils.GetAndUpdateReferentials();

            _firebaseAnalyticsService.SetUserProperties("user_card_id", string.Empty);
            NavigationService.SelectTab(Tabs.Accueil);
            NavigationService.PopToRootTab(Tabs.Avantages);
        }

        #endregion
    }
}
