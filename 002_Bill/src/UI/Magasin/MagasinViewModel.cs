/*
 * Runs the Magasin tab: it shows the current Magasin, its hours header and its Carburants data,
 * and opens related screens from its commands. The constructor copies
 * App.AppContext.CurrentMagasin and builds the hours header. The first OnAppearing starts
 * LoadAsync, later appearances only re-read the context, and RefreshAsync forces a fresh fetch.
 * Setting Magasin passes the value to the base class through OnCurrentMagasinUpdate, which moves
 * the map, and raises the flags the view depends on. App.AppContext is shared state: this class
 * reads and writes CurrentHoraire, CurrentHoraireComputed and DateCarburant there.
 */
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Magasin;
using Bill.Models.Partenaire;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.ActionForSocialNetwork;
using Bill.Services.Statistics;
using Bill.UI.Liens;
using Bill.UI.TabControl;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bill.UI.Magasin
{
    public class MagasinViewModel : MagasinViewModelBase
    {
        #region Fields
        private bool _isInitialized;
        private Models.Magasin.Magasin _magasin;
        private InfoCarburants _infoCarburants;
        #endregion

        #region Commands

        /// <summary>
        /// Each command property builds a new Command on every read, so no command instance or
        /// state is kept between reads.
        /// </summary>
        public Command LoadPlanMagasinCommand => new Command(LoadPlanMagasin);
        public Command ChangeMagasinCommand => new Command(ChangeMagasin);
        public Command GoToSitesCommand => new Command(GoToSites);
        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);
        public Command<SocialNetwork> ReseauxSocialCommand => new Command<SocialNetwork>(ReseauxSocialTapped);
        public Command<Concept> GoToConceptCommand => new Command<Concept>(GoToConcept);
        public Command<Partenaire> GoToApplicationCommand => new Command<Partenaire>(GoToApplication);

        #endregion

        #region Observable Properties

        public Models.Magasin.Magasin Magasin
        {
            get => _magasin;
            set
            {
                // The rest runs only when SetDataBoundProperty reports a change. A Magasin whose
                // Name is null or blank is stored, but the base class, pins and flags are not
                // updated for it.
                if (SetDataBoundProperty(ref _magasin, value))
                {
                    if (_magasin != null && !string.IsNullOrWhiteSpace(Magasin.Name))
                    {
                        // PinLabel is set before OnCurrentMagasinUpdate, because that call raises
                        // Pins and the Pins getter reads PinLabel for the pin's label.
                        PinLabel = _magasin.City;
                        OnCurrentMagasinUpdate(_magasin);
                        OnPropertyChanged(nameof(HasMapMagActivated));
                        OnPropertyChanged(nameof(HasPhoneNumber));
                        OnPropertyChanged(nameof(ListKnowedSocialNetwork));
                        OnPropertyChanged(nameof(HasReseauxSociaux));
                        OnPropertyChanged(nameof(HasConcepts));
                        OnPropertyChanged(nameof(HasHoraires));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the header text that FormatOpenOrCloseWithHoraire stores in App.AppContext, so it
        /// shows whatever the last header computation produced.
        /// </summary>
        public string MagasinHoraire => App.AppContext.CurrentHoraire;

        public List<SocialNetwork> ListKnowedSocialNetwork
        {
            get
            {
                if (Magasin?.ReseauxSociaux != null && Magasin.ReseauxSociaux.Count > 0)
                {
                    // Drops entries whose type is unknown and builds a new list on each read. A
                    // null or empty ReseauxSociaux yields an empty list, which also makes
                    // HasReseauxSociaux false.
                    return Magasin.ReseauxSociaux.Where(x=>x.TypeEnum != SocialNetworkType.unknown).ToList();
                }

                return new List<SocialNetwork>();
            }
        }

        public InfoCarburants InfoCarburants
        {
            get => _infoCarburants;
            set
            {
                // HasCarburant is raised after every assignment, whether or not
                // SetDataBoundProperty saw a change.
                SetDataBoundProperty(ref _infoCarburants, value);

                OnPropertyChanged(nameof(HasCarburant));
            }
        }
        #endregion

        #region Computed Properties

        public bool HasCarburant => InfoCarburants != null
                                    && InfoCarburants.Carburants.Count > 0;

        public bool HasReseauxSociaux => ListKnowedSocialNetwork.Any();

        public bool HasConcepts => Magasin?.Concepts != null && Magasin.Concepts.Count > 0;

        public bool HasApplications => Magasin?.Applications != null && Magasin.Applications.Count > 0;

        public bool HasPhoneNumber => Magasin != null && !string.IsNullOrEmpty(Magasin.Phone);

        /// <summary>
        /// This depends on service activation rather than on the Magasin, so the constructor raises
        /// it again whenever CurrentServiceBaseUrlUpdatedMsg arrives.
        /// </summary>
        public bool HasMapMagActivated => ServiceDescriptor.PLAN_MAGASIN.IsActivated();

        #endregion

        #region Constructor

        /// <summary>
        /// Assigning Magasin here runs the full setter path, so the map and flags are ready before
        /// any load. IsLoading stays true until OnAppearing's load finishes.
        /// </summary>
        public MagasinViewModel() : base(BatchProxyService.TrackView.MonMagasin)
        {
            Magasin = App.AppContext.CurrentMagasin;

            UpdateHeader();

            IsLoaded = false;
            IsLoading = true;

            // Update liens magasin
            Messenger.Default.Register<CurrentServiceBaseUrlUpdatedMsg>(this, obj =>
            {
                OnPropertyChanged(nameof(HasMapMagActivated));
            });

            Messenger.Default.Register<CurrentMagasinUpdatedMsg>(this, obj =>
            {
                // When the current Magasin changes elsewhere, this view is popped and the Magasin
                // tab view is replaced. The replacement runs on the UI thread.
                NavigationService.PopViewFromTabControl();

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    NavigationService.ReplaceViewFromTabControl(Tabs.Magasin);
                });
            });
        }

        #endregion

        #region Task

        private async Task RefreshAsync()
        {
            // IsRefreshing is reset once LoadAsync ends, also when it throws something other
            // than the no-connection error it handles itself.
            ThreadHelper.InvokeOnUIThread(() => IsRefreshing = true);
            try
            {
                await LoadAsync(true);
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() => IsRefreshing = false);
            }
        }

        #endregion

        #region Implementation of IPageLifeCycleAware

        public override void OnAppearing()
        {
            base.OnAppearing();
            // LoadAsync runs only on the first appearance of this instance. Later appearances just
            // pick up any Magasin already in the context, and RefreshAsync is the way to fetch
            // again.
            if (_isInitialized)
            {
                Magasin = App.AppContext.CurrentMagasin;
                return;
            }

            IsLoaded = false;
            IsLoading = true;

            // The continuation runs whether LoadAsync completes, throws or is cancelled, so the
            // loading flags are always cleared.
            LoadAsync()
                .ContinueWith(task =>
                {
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        IsLoaded = true;
                        IsLoading = false;
                    });
                });

            // The flag is set as soon as the load starts, not when it ends, so a second
            // OnAppearing during the load does not start another one.
            _isInitialized = true;
        }
        #endregion

        #region Private function

        private async Task LoadAsync(bool forceUpdate = false)
        {
            Models.Magasin.Magasin magasin;

            try
            {
                // forceUpdate is passed straight to the cache service; OnAppearing passes false
                // and RefreshAsync passes true.
                var magasinResult = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<Models.Magasin.Magasin>(ServiceDescriptor.MON_MAGASIN, ViewModelCancellationToken,forceUpdate,keepForever:false, page: false);
                magasin = magasinResult;

                // A null result or a cancelled view model leaves Magasin and InfoCarburants
                // untouched and skips the Carburants fetch.
                if (magasin == null || ViewModelCancellationToken.IsCancellationRequested)
                {
                    return;
                }

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // Assigned on the UI thread because the setter raises several property changes
                    // for the view.
                    Magasin = magasin;
                });
                
                //Service Info Carburant
                var carburantResult = forceUpdate || App.AppContext.DateCarburant != DateTime.Today;
                
                // The fetch is forced on a refresh or on the first load of a day. For example,
                // with DateCarburant set to yesterday, the comparison is true and the fetch is
                // forced; on a later plain load the same day it is false.
                InfoCarburants = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<InfoCarburants>(ServiceDescriptor.INFO_CARBURANT, ViewModelCancellationToken, carburantResult,keepForever:false, page: false);

                if (InfoCarburants != null)
                {
                    // The date is recorded only after a non-null result, so a day with a null
                    // result still forces the fetch on the next load.
                    App.AppContext.DateCarburant = DateTime.Today;
                }
            }
            catch (Services.Http.NoConnectionException)
            {
                // Only the no-connection error is handled here. Any other exception goes to the
                // caller: the finally in RefreshAsync, or the continuation in OnAppearing.
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Desole, TextResources.Commun_PasDeConnexion_Description);
            }
        }

        private void LoadPlanMagasin(object obj)
        {
            NavigationService.PushViewFromTabControl<Plan.List.PlanHomeListViewModel>();
        }

        private void ChangeMagasin()
        {
            // When offline, the message is shown and no navigation happens.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayMsg(true) { Message = TextResources.Magasin_PopUp_PasInternet }); ;
                return;
            }
            NavigationService.PushViewFromTabControl<MagasinListViewModel>();
        }

        private void GoToConcept(Concept concept)
        {
            // The tap statistic is sent before the concept page is pushed.
            _firebaseStatisticService.SendTapConceptEvent(concept);

            var viewModel = new ConceptViewModel { Concept = concept };
            NavigationService.PushViewFromTabControl(viewModel);
        }

        private void GoToApplication(Partenaire partenaire)
        {
            // The partner's Name is sent as a statistic, then LinkService is given both its
            // StoreURL and its AppURL.
            _firebaseStatisticService.SendAppPartenaire(partenaire.Name);
            DependencyService.Get<LinkService>().OpenStoreUrl(partenaire.StoreURL, partenaire.AppURL);
        }

        private void ReseauxSocialTapped(SocialNetwork obj)
        {
            UrlSchemeService.OpenSocialNetworkUrl(obj.Id, obj.TypeEnum);
        }

        private void GoToSites()
        {
            NavigationService.PushModal<LiensViewModel>();
        }

        /// <summary>
        /// Builds the open/close header from today's hours. An exceptional entry dated today wins
        /// over the weekly schedule, but it is only checked when Horaires is non-null. With a null
        /// CurrentMagasin nothing changes.
        /// </summary>
        private void UpdateHeader()
        {
            if (App.AppContext.CurrentMagasin == null)
            {
                return;
            }

            try
            {
                if (App.AppContext.CurrentMagasin.Horaires != null)
                {
                    if (App.AppContext.CurrentMagasin.HorairesExceptionnels != null
                       && App.AppContext.CurrentMagasin.HorairesExceptionnels.Any(horaire => horaire.Date.HasValue && horaire.Date.Value.Date == DateTime.Today))
                    {
                        // Single throws if two exceptional entries share today's date. The
                        // catch below then leaves the header unchanged.
                        var horaire = App.AppContext.CurrentMagasin.HorairesExceptionnels.Single(horaire => horaire.Date.HasValue && horaire.Date.Value.Date == DateTime.Today);
                        FormatOpenOrCloseWithHoraire(horaire);
                    }
                    else
                    {
                        // Every weekly entry flagged IsToday is formatted in turn, so if several
                        // match, the last one sets the header.
                        foreach (var horaireSemaine in App.AppContext.CurrentMagasin.Horaires)
                        {
                            if (horaireSemaine.IsToday)
                            {
                                FormatOpenOrCloseWithHoraire(horaireSemaine);
                            }
                        }
                    }
                }

                // This sits inside the try, so an exception above also skips raising MagasinName.
                OnPropertyChanged(nameof(MagasinName));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Compares minutes since midnight. With HoraireDebut 09:00 (540) and now 08:30 (510), the
        /// header is "opens at" with "09" and "00". At 10:00 with HoraireFin 19:30 (1170), it is
        /// "closes at" with "19" and "30". After 19:30, or when both values are null, it is the
        /// closed text.
        /// </summary>
        private void FormatOpenOrCloseWithHoraire(Horaire horaire)
        {
            string header;
            if (horaire.HoraireDebut.HasValue && horaire.HoraireDebut.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                header = string.Format(TextResources.Home_Horaire_OuvreA, horaire.HoraireDebut.Value.Hours.ToString("00"), horaire.HoraireDebut.Value.Minutes.ToString("00"));
                // Each branch stamps CurrentHoraireComputed with today's date.
                App.AppContext.CurrentHoraireComputed = DateTime.Today;
            }
            else if (horaire.HoraireFin.HasValue && horaire.HoraireFin.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                header = string.Format(TextResources.Home_Horaire_FermeA, horaire.HoraireFin.Value.Hours.ToString("00"), horaire.HoraireFin.Value.Minutes.ToString("00"));
                App.AppContext.CurrentHoraireComputed = DateTime.Today;
            }
            else
            {
                header = TextResources.Home_Horaire_Fermeture;
                App.AppContext.CurrentHoraireComputed = DateTime.Today;
            }

            // The result is shared through App.AppContext, which MagasinHoraire reads.
            App.AppContext.CurrentHoraire = header;
        }

        #endregion
    }
}
