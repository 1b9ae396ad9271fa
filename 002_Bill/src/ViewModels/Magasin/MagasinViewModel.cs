/*
 * Drives the store page: at construction it builds a MagasinItemViewModel from the app context's
 * current store, and on first appearance it fetches the store referential through the CRC cache
 * and replaces Magasin on the UI thread. Assigning Magasin passes the store to the base class
 * through OnCurrentMagasinUpdate and raises change notifications for each derived flag, so views
 * bound to those flags refresh together. UpdateHeader recomputes the opening state with
 * MagasinOpeningStateUpdater and re-raises the header properties after construction, after the
 * first appearance and after each pull-to-refresh. Later appearances load nothing; they only push
 * a fresh page when the context's store id differs from the one shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.ActionForSocialNetwork;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.ViewModels.Magasin.Plan.List;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin
{
    public class MagasinViewModel : MagasinViewModelBase, IContainsMagasinOpeningStateViewModel
    {
        internal const string RootLink = "magasin";

        /// <summary>
        /// Set at the end of the first OnAppearing; once true, later appearances skip loading and
        /// only compare store ids.
        /// </summary>
        private bool _isInitialized;

        #region Properties

        private MagasinItemViewModel _magasin;
        /// <summary>
        /// Kept from the constructor so that a replacement page pushed from OnAppearing gets the
        /// same statistics module.
        /// </summary>
        private Bill.Business.Services.Statistics.StatisticsInfo.Modules _statisticModule;


        public MagasinItemViewModel Magasin
        {
            get => _magasin;
            set
            {
                // The side effects run only when SetDataBoundProperty reports a change and the new
                // store is non-null with a non-blank Name. Assigning null, or a store without a
                // name, leaves PinLabel, the map flag and the base-class store as they were.
                if (SetDataBoundProperty(ref _magasin, value) && _magasin != null && !string.IsNullOrWhiteSpace(Magasin.Name))
                {
                    // PinLabel is set before OnCurrentMagasinUpdate because that call raises Pins,
                    // and the Pins getter reads PinLabel for the new pin.
                    PinLabel = _magasin.City;
                    // The map plan needs both the PLAN_MAGASIN service to be activated and the
                    // store to have a map. HasMapMagasinVisible is a plain auto-property, so
                    // bindings only see the new value through the explicit notification below.
                    HasMapMagasinVisible = ServiceDescriptor.PLAN_MAGASIN.IsActivated() && _magasin.HasMapMagasin;
                    OnCurrentMagasinUpdate(_magasin);
                    // These computed properties read Magasin and have no backing field, so their
                    // bindings refresh only when they are announced here.
                    OnPropertyChanged(nameof(HasMapMagasinVisible));
                    OnPropertyChanged(nameof(HasPhoneNumber));
                    OnPropertyChanged(nameof(ListKnowedSocialNetwork));
                    OnPropertyChanged(nameof(HasReseauxSociaux));
                    OnPropertyChanged(nameof(HasConcepts));
                    OnPropertyChanged(nameof(HasStationServices));
                    OnPropertyChanged(nameof(HasHoraires));
                }
            }
        }

        // Ne pas binder directement sur AppContext.Context.CurrentMagasinHoraire comme du XAML compilé pas de mise à jour du binding à la mise à jour de la propriété
        public string MagasinHoraire => AppContext.Context.CurrentMagasinHoraire;

        
        public List<SocialNetwork> ListKnowedSocialNetwork {
            get
            {
                // A null or empty list yields a new empty list, so HasReseauxSociaux is false
                // instead of failing.
                if (Magasin?.ReseauxSociaux != null && Magasin.ReseauxSociaux.Count > 0)
                {
                    // Networks of type UNKNOWN are dropped. For example, three networks of which
                    // one is UNKNOWN give a two-item list.
                    return Magasin.ReseauxSociaux.Where(x => x.TypeEnum != SocialNetworkType.UNKNOWN).ToList();
                }

                return new List<SocialNetwork>();
            }
        }

        /// <summary>
        /// Rebuilds the filtered list on every read.
        /// </summary>
        public bool HasReseauxSociaux => ListKnowedSocialNetwork.Any();

        public bool HasConcepts => Magasin?.Concepts != null && Magasin.Concepts.Count > 0;

        public bool HasStationServices => Magasin?.StationsServices != null && Magasin.StationsServices.Count > 0;

        public Command ChangeMagasinCommand => new Command(ChangeMagasin);

        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);
        public Command<SocialNetwork> ReseauxSocialCommand => new Command<SocialNetwork>(ReseauxSocialTapped);
        public Command<ConceptItemViewModel> GoToConceptCommand => new Command<ConceptItemViewModel>(GoToConcept);
        public CommandAsync GoToCarburantProCommand => new CommandAsync(GoToCarburantProAsync);
        public Command GoToSiteEnseigneCommand => new Command(GoToSiteEnseigne);
        public Command GotoPlanMagasinCommand => new Command(GotoPlanMagasin);
        public Command GotoChatClientCommand => new Command(GotoChatClient);
        /// <summary>
        /// An empty or null Phone counts as no number, but a whitespace-only string still counts as
        /// present.
        /// </summary>
        public bool HasPhoneNumber => Magasin != null && !string.IsNullOrEmpty(Magasin.Phone);

        public bool HasMapMagasinVisible { get; set; }
        public bool HasChatClientActivated => ServiceDescriptor.CHAT_CLIENT_MAGASIN.IsActivated();

        /// <summary>
        /// These header values are read straight from the app context on each get, so bindings see
        /// new values only when UpdateHeader raises them.
        /// </summary>
        public string CurrentMagasinHoraire => AppContext.Context.CurrentMagasinHoraire;
        public bool CurrentMagasinIsOpenOrWillOpenToday => AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday;

        public string CurrentMagasinStateText => AppContext.Context.CurrentMagasinStateText;

        #endregion

        /// <summary>
        /// The parameterless form always uses the Magasin statistics module.
        /// </summary>
        public MagasinViewModel() : base(Bill.Business.Services.Statistics.StatisticsInfo.Modules.Magasin, Bill.Business.Services.BatchProxyService.TrackView.MonMagasin)
        {
            Initialize(Bill.Business.Services.Statistics.StatisticsInfo.Modules.Magasin);
        }
        
        public MagasinViewModel(Bill.Business.Services.Statistics.StatisticsInfo.Modules statisticModule) : base(statisticModule, Bill.Business.Services.BatchProxyService.TrackView.MonMagasin)
        {
            Initialize(statisticModule);
        }


        /// <summary>
        /// Runs from both constructors. When the context already knows a store, it is shown before
        /// the fetch completes. The page is then marked as loading until the load started by
        /// OnAppearing finishes.
        /// </summary>
        void Initialize(Bill.Business.Services.Statistics.StatisticsInfo.Modules statisticModule)
        {
            if (AppContext.Context.CurrentMagasin != null)
            {
                Magasin = new MagasinItemViewModel(AppContext.Context.CurrentMagasin);
            }

            _statisticModule = statisticModule;

            UpdateHeader();
            IsLoaded = false;
            IsLoading = true;
        }

        /// <summary>
        /// Forces a server fetch. The finally block clears IsRefreshing and refreshes the header
        /// even when LoadAsync throws an exception other than NoConnectionException, which
        /// LoadAsync handles itself.
        /// </summary>
        private async Task RefreshAsync()
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                IsRefreshing = true;
            });

            try
            {
                await LoadAsync(true);
            }
            finally
            {
                UpdateHeader();

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsRefreshing = false;
                });
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // After the first appearance nothing is reloaded. If the context's store id no longer
            // matches the displayed one, a new page for it is pushed without animation.
            if (_isInitialized)
            {
                if (AppContext.Context.CurrentMagasin != null && Magasin != null && Magasin.Id != AppContext.Context.CurrentMagasin.Id)
                {
                    NavigationService.Push(new MagasinViewModel(_statisticModule), false);
                }

                return;
            }

            IsLoaded = false;
            IsLoading = true;

            // The load is not awaited, and the continuation runs whether the task completed,
            // faulted or was cancelled, so the loading flags are always cleared. UpdateHeader and
            // _isInitialized run at once, before the fetch finishes.
            LoadAsync().ContinueWith(task =>
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoaded = true;
                    IsLoading = false;
                });
            });

            UpdateHeader();

            _isInitialized = true;
        }

        /// <summary>
        /// With forceUpdate false the cache service may answer from its cache; true asks it to
        /// update. A null result, or a cancelled view-model token, returns without touching
        /// Magasin.
        /// </summary>
        private async Task LoadAsync(bool forceUpdate = false)
        {
            try
            {
                var referentialMagasin = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<ReferentialMagasin>(ServiceDescriptor.MON_MAGASIN,
                                                                                                                             ViewModelCancellationToken, forceUpdate: forceUpdate);

                if (referentialMagasin == null || ViewModelCancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // The item view model is built on the calling thread, and only the assignment,
                // which raises the property changes, is marshalled to the UI thread.
                var convertedMagasin = new MagasinItemViewModel(referentialMagasin);

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    Magasin = convertedMagasin;
                });
            }
            catch (NoConnectionException)
            {
                // Only missing connectivity is caught and shown as a popup; other exceptions reach
                // the caller.
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Desole, TextResources.Commun_PasDeConnexion_Description);
            }
        }
        
        void GotoPlanMagasin()
        {
            NavigationService.Push<PlanHomeListViewModel>();
        }

        void ChangeMagasin()
        {
            // Without a network connection, a display message is sent through the MVVM Light
            // messenger and no navigation happens.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayMsg(true) { Message = TextResources.Magasin_PopUp_PasInternet });
                return;
            }

            NavigationService.Push<MagasinListViewModel>();
        }

        void GoToConcept(ConceptItemViewModel concept)
        {
            // The tap is recorded before navigating to the concept page.
            _firebaseStatisticService.SendTapConceptEvent(concept);

            var viewModel = new ConceptViewModel { Concept = concept };

            NavigationService.Push(viewModel, false);
        }

        void GotoChatClient()
        {
            NavigationService.Push<ChatClient.ChatClientViewModel>();
        }

        void GoToSiteEnseigne()
        {
            NavigationService.Push<SiteEnseigneListViewModel>();
        }

        void ReseauxSocialTapped(SocialNetwork socialNetwork)
        {
            // The network is opened from its Id and its type.
            UrlSchemeService.OpenSocialNetworkUrl(socialNetwork.Id, socialNetwork.TypeEnum);
        }

        Task GoToCarburantProAsync()
        {
            // Opens a fixed external address in the system browser.
            return Browser.OpenAsync("https://www.fuelcard.example/");
        }

        /// <summary>
        /// MagasinOpeningStateUpdater.Update must run first so that the raised properties read the
        /// recomputed context values.
        /// </summary>
        void UpdateHeader()
        {
            MagasinOpeningStateUpdater.Update();

            OnPropertyChanged(nameof(CurrentMagasinHoraire));
            OnPropertyChanged(nameof(CurrentMagasinIsOpenOrWillOpenToday));
            OnPropertyChanged(nameof(CurrentMagasinStateText));
            OnPropertyChanged(nameof(MagasinName));
        }
    }
}
