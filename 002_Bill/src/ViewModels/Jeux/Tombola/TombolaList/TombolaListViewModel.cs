/*
 * Shows the tombola games and sends a tapped game to the right screen. LoadAsync reloads the
 * preference settings, then reads the game list from cache or server. It stops when the response
 * failed or equals the last kept copy; otherwise it sorts and maps the games and replaces the
 * bound collection and the pending-games text on the UI thread. A tap runs CheckReglementAsync,
 * which may push a regulation popup before GotoGame picks a page from the game status. OnAppearing
 * publishes the instance as Current.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Input;
using Bill.Business.Models.Jeux;
using Bill.Business;
using Bill.Business.Resources;
using Bill.Business.Models.Preferences;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Business.Models.Services;
using Bill.ViewModels.Jeux.Tombola.Result;
using Bill.Utils.Helpers;
using Bill.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Bill.ViewModels.WebContent;
using Bill.ViewModels.Jeux.Tombola.Game;
using Bill.Core;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Bill.Core.Collections;
using GalaSoft.MvvmLight.Messaging;
using Bill.Business.Core.Messages.Msg;

namespace Bill.ViewModels.Jeux.Tombola.TombolaList
{
    public class TombolaListViewModel : PageViewModelCacheAware
    {
        internal const string RootLink = "jeux/tombola";
        /// <summary>
        /// Joined with a game's IdRegulation to name the game for the regulation-status lookup;
        /// IdRegulation 7 gives "JeuTombola7".
        /// </summary>
        internal const string TombolaKey = "JeuTombola";

        #region Businesses
        private ObservableRangeCollection<TombolaGameItemViewModel> _tombolaList = new ObservableRangeCollection<TombolaGameItemViewModel>();
        /// <summary>
        /// Baseline for change detection: a new response equal to it makes LoadAsync return without
        /// rebuilding the list.
        /// </summary>
        private TombolaListResponse _oldGamesList;
        /// <summary>
        /// Null until LoadSettingsAsync completes; CheckReglementAsync searches it for an entry
        /// saying whether a regulation was already accepted.
        /// </summary>
        private PreferenceKeyValueListResponse _settingsReglement;
        private string _pendingGamesCountInfo;
        #endregion

        #region Properties
        /// <summary>
        /// Set in OnAppearing, so it refers to the instance that most recently appeared.
        /// </summary>
        internal static TombolaListViewModel Current
        {
            get;
            private set;
        }
        #endregion

        #region Events
        #pragma warning disable CS0067
        public event EventHandler OnResfreshItemsource;
        #pragma warning restore CS0067
        #endregion

        #region Commands
        /// <summary>
        /// Each getter read builds a new command instance.
        /// </summary>
        public Command<TombolaGameItemViewModel> GotoMentionsCommand => new Command<TombolaGameItemViewModel>(GotoMentions);

        public CommandAsync OpenActionsMenuCommand => new CommandAsync(OpenActionsMenuClickedAsync);

        public CommandAsync<TombolaGameItemViewModel> GotoGameCommand => new CommandAsync<TombolaGameItemViewModel>(CheckReglementAsync);
        #endregion

        #region UI Properties
        /// <summary>
        /// Collection concernant les Tombola disponibles
        /// </summary>
        public ObservableRangeCollection<TombolaGameItemViewModel> TombolaList
        {
            get => _tombolaList;
            set => SetDataBoundProperty(ref _tombolaList, value);
        }

        public string PendingGamesCountInfo
        {
            get => _pendingGamesCountInfo;
            set
            {
                SetDataBoundProperty(ref _pendingGamesCountInfo, value);
                // HasPendingGames is derived from this text, so its change is raised here as well.
                OnPropertyChanged(nameof(HasPendingGames));
            }
        }
        public bool CanGoBack => NavigationService.CanGoBack;

        /// <summary>
        /// True when at least one game has a non-zero regulation id; the actions menu offers
        /// exactly those games.
        /// </summary>
        public bool HasReglement => _tombolaList != null && _tombolaList.Any(x => x.IdRegulation != 0);

        public bool HasPendingGames => !string.IsNullOrWhiteSpace(PendingGamesCountInfo);

        public string HeaderTitle
        {
            get
            {
                if (TombolaList == null)
                    return string.Empty;

                // With no game in either EnCours state, the header shows the generic text and
                // FooterHeader takes the EnCours text; with at least one such game, the header
                // shows EnCours and the footer is empty.
                return TombolaList.Count(game => game.Status == TombolaGame.TombolaState.EnCoursAvecBulletin || game.Status == TombolaGame.TombolaState.EnCoursSansBulletin) == 0
                    ? TextResources.Tombola_Actuellement_Header
                    : TextResources.Jeux_Tombola_EnCours;
            }
        }

        public string FooterHeader
        {
            get
            {
                if (TombolaList == null)
                    return string.Empty;

                return TombolaList.Count(game => game.Status == TombolaGame.TombolaState.EnCoursAvecBulletin || game.Status == TombolaGame.TombolaState.EnCoursSansBulletin) == 0
                    ? TextResources.Jeux_Tombola_EnCours
                    : string.Empty;
            }
        }
        #endregion

        public TombolaListViewModel()
            : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Tombola, BatchProxyService.TrackView.None, true)
        {
        }

        private async Task CheckReglementAsync(TombolaGameItemViewModel tombola)
        {
            // Settings are fetched here only when online and not yet loaded; loading is toggled on
            // the UI thread around the fetch.
            if (IsNetworkConnected && _settingsReglement == null)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                });
                await LoadSettingsAsync();
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
            }
            // Still no settings or no network: a status message and an error popup are shown and
            // the game does not open.
            if (_settingsReglement is null || !IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.GenericErrors, DisplayStatusMessage.Severity.ERROR));
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
                return;
            }

            var gameName = $"{TombolaKey}{tombola.IdRegulation}";
            var reglementKey = JeuxReglementViewModel.GetReglementStatusKey(gameName);
            // A missing settings list and a missing key both give null, which means the regulation
            // has not been accepted yet.
            var regleStatus = _settingsReglement.MSettings?.FirstOrDefault(c => c.Key == reglementKey);

            // The popup path is taken only when no status entry exists and the ReglementJeux
            // feature is on; otherwise the game opens directly.
            if (regleStatus is null && Features.IsFeatureActive(Features.Feature.ReglementJeux))
            {
                // Id 0 means the game has no regulation, so there is nothing to accept.
                if (tombola.IdRegulation == 0)
                {
                    GotoGame(tombola);
                    return;
                }

                // Optional popup that blocks back-navigation; once validated, settings reload
                // without being awaited, so a later tap can find the new status entry, and the
                // game opens straight away.
                var vm = new JeuxReglementViewModel()
                {
                    Url = tombola.RegulationUrl,
                    GameName = gameName,
                    Version = tombola.IdRegulation.ToString(),
                    IsOptional = true,
                    PreventPopBack = true,
                    IsPdf = tombola.RegulationFormat.ToLower().Contains("pdf"),
                    DoAfterValidation = () =>
                    {
                        LoadSettingsAsync().FireAndForget();
                        GotoGame(tombola);
                    }
                };
                await NavigationService.PushPopupAsync(vm);
            }
            else
            {
                GotoGame(tombola);
            }
        }

        private void GotoGame(TombolaGameItemViewModel tombolaGame)
        {
            // EnCoursAvecBulletin opens the bulletin modal, EnCoursSansBulletin pushes the game
            // tabs, FiniResultatNonDecouvert first asks the server whether the draw happened, and
            // the three other Fini states push the result page; any other status does nothing.
            switch (tombolaGame.Status)
            {
                case TombolaGame.TombolaState.EnCoursAvecBulletin:
                    var viewmodel = new TombolaPlayBulletinsModalViewModel();
                    viewmodel.AddParameter("id", tombolaGame.Id.ToString());
                    NavigationService.PushModal(viewmodel, true);
                    break;
                case TombolaGame.TombolaState.EnCoursSansBulletin:
                    var tombolaResultTabs = new TombolaGameTabsViewModel();
                    tombolaResultTabs.AddParameter("id", tombolaGame.Id.ToString());
                    // In this branch the status is EnCoursSansBulletin, so this parameter is always "False".
                    tombolaResultTabs.AddParameter("GoToPlay", (tombolaGame.Status == TombolaGame.TombolaState.FiniResultatNonDecouvert).ToString());
                    NavigationService.Push(tombolaResultTabs);
                    break;
                case TombolaGame.TombolaState.FiniResultatNonDecouvert:
                    var signal = new TombolaRevealSignalPayload()
                    {
                        IdJeu = tombolaGame.Id.ToString()
                    };
                    // Loading is set here and cleared by SendSignalAndPush when the server
                    // answers; that task is not awaited, so GotoGame returns at once.
                    IsLoading = true;
                    SendSignalAndPush(tombolaGame, signal).FireAndForget();
                    break;
                case TombolaGame.TombolaState.FiniNonJouer:
                case TombolaGame.TombolaState.FiniResultatDecouvert:
                case TombolaGame.TombolaState.FiniGagnantAttenteRecuperationLot:
                    var tombolaResult = new TombolaShowResultViewModel();
                    tombolaResult.AddParameter("id", tombolaGame.Id.ToString());
                    NavigationService.Push(tombolaResult);
                    break;
            }
        }

        private async Task SendSignalAndPush(TombolaGameItemViewModel tombolaGame, TombolaRevealSignalPayload payload)
        {
            HttpService _httpService = DependencyService.Get<HttpService>();
            // Queries TOMBOLA_EST_TIRE with the game id as payload.
            var result = await _httpService.Get<TombolaEstTirerResponse>(ServiceDescriptor.TOMBOLA_EST_TIRE, payload: payload);
            ThreadHelper.InvokeOnUIThread(() =>
            {
                IsLoading = false;
            });

            // On a failed call only a status message is sent, and no page opens.
            if (!result.IsSuccessful)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.GenericErrors, DisplayStatusMessage.Severity.ERROR));
                });
                return;
            }
            // Drawn: the result page opens with "reveal" set to "True". Not drawn yet: a popup
            // with the draw-pending text and no navigation.
            if (result.EstTire)
            {
                var tombolaResult = new TombolaShowResultViewModel();
                tombolaResult.AddParameter("id", tombolaGame.Id.ToString());
                tombolaResult.AddParameter("reveal", true.ToString());
                NavigationService.Push(tombolaResult);
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Tombola_Sablier_Tirage);
            }
        }

        private void GotoMentions(TombolaGameItemViewModel tombolaItemViewModel)
        {
            // The item's prize list is handed to the modal together with the regulation URL and
            // format.
            var viewModel = new PrizesDetailsModalViewModel(tombolaItemViewModel.RegulationUrl, tombolaItemViewModel.RegulationFormat) { Prizes = tombolaItemViewModel.Prizes };
            NavigationService.PushModal(viewModel, true);
        }


        #region Logic
        public override void OnAppearing()
        {
            base.OnAppearing();

            // CanGoBack is computed from NavigationService on each read, so bindings are told to
            // re-read it whenever the page appears.
            OnPropertyChanged(nameof(CanGoBack));

            Current = this;
        }

        /// <summary>
        /// The cache pass and the server pass share LoadAsync and differ only by its flag.
        /// </summary>
        public override Task<bool> LoadDataFromCache()
            => LoadAsync();

        public override Task<bool> LoadDataFromServer()
            => LoadAsync(true);

        private async Task LoadSettingsAsync()
        {
            // Runs with forceUpdate on every list load, and from CheckReglementAsync when settings
            // are missing.
            _settingsReglement = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<PreferenceKeyValueListResponse>(ServiceDescriptor.GET_PREFERENCES_KEYVALUE, ViewModelCancellationToken, forceUpdate: true);
        }

        public async Task<bool> LoadAsync(bool getServerData = false)
        {
            var cacheService = DependencyService.Get<CRCCacheService>();

            // Settings load before the list, so a tap on a listed game usually finds them ready.
            await LoadSettingsAsync();

            TombolaListResponse response;

            // The cache pass reads GET_TOMBOLAHOME through Get; the server pass goes through
            // FetchAsync.
            if (!getServerData)
            {
                response = await cacheService.Get<TombolaListResponse>(ServiceDescriptor.GET_TOMBOLAHOME, ViewModelCancellationToken, true);
            }
            else
            {
                response = await cacheService.FetchAsync<TombolaListResponse>(ServiceDescriptor.GET_TOMBOLAHOME, ViewModelCancellationToken);
            }

            // Returning false leaves the displayed collection and every notification untouched,
            // for a failed response or one equal to the kept copy.
            if (!response.IsSuccessful || response.IsEqualWith(_oldGamesList))
            {
                return false;
            }

            // The clone becomes the baseline for the next comparison.
            _oldGamesList = response.Clone();

            if (!IsNetworkConnected && !_oldGamesList.IsSuccessful)
            {
                NoConnectionNoData = true;
            }

            // Null entries are dropped; games sort by Status ascending, then latest draw date
            // first, then name, so two games with the same status and draw date appear
            // alphabetically.
            var tombolasList = response.Jeux.Where(jeu => jeu != null).OrderBy(jeu => jeu.Status).ThenByDescending(jeu => jeu.DateTirage).ThenBy(jeu => jeu.Name).ToList();
            var tombolaItems = tombolasList.Select(game => TombolaGameItemViewModel.FromTombolaGame(game)).ToList();

            // The collection and the pending text are bound to the view, so they change on the UI
            // thread.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                TombolaList.ReplaceRange(tombolaItems);
                OnResfreshItemsource?.Invoke(this, EventArgs.Empty);
                // Only EnCoursAvecBulletin and EnCoursSansBulletin count as current games. This is the same rule that
                // HeaderTitle and FooterHeader use.
                var currentGames = TombolaList.Count(game => game.Status == TombolaGame.TombolaState.EnCoursAvecBulletin || game.Status == TombolaGame.TombolaState.EnCoursSansBulletin);
                // One current game gives the single-game text, two or more fill the count template
                // (3 gives that template with 3), and zero gives the no-games text; a count is
                // never negative, so one branch always applies.
                if (currentGames == 1)
                {
                    PendingGamesCountInfo = TextResources.Tombola_JeuxListe_UnJeuCourant;
                }
                else if (currentGames > 1)
                {
                    PendingGamesCountInfo = string.Format(TextResources.Tombola_JeuxListe_JeuxCourant, currentGames);
                }
                else if (currentGames == 0)
                {
                    PendingGamesCountInfo = TextResources.Tombola_PasdeJeux_Header;
                }
            });

            // These three are computed from the list, so bindings are asked to re-read them.
            OnPropertyChanged(nameof(HasReglement));
            OnPropertyChanged(nameof(HeaderTitle));
            OnPropertyChanged(nameof(FooterHeader));

            // True when the load left at least one game in the list.
            return TombolaList.Any();
        }

        private async Task OpenActionsMenuClickedAsync()
        {
            // Only NetworkAccess.Internet ranks above ConstrainedInternet in the
            // Xamarin.Essentials enum, so the menu needs full internet access.
            if (Connectivity.NetworkAccess > NetworkAccess.ConstrainedInternet)
            {
                //Popup
                var choiceArray = _tombolaList.Where(x => x.IdRegulation != 0)
                                              .Select(card => $"{_tombolaList.IndexOf(card) + 1} - {card.Name}")
                                              .ToArray();
                // Each offered game is labelled with its 1-based list position and name, such as
                // "2 - Name"; only games with a regulation appear.
                var actionResponse = await ContextActionsHelper.RequestChoice(TextResources.Jeux_Reglement_TitreChoixListe, choiceArray);
                // The choice is matched back by rebuilding the same label for every game; a
                // cancelled or unknown choice gives null and ends here.
                var onglet = _tombolaList.FirstOrDefault(card => $"{_tombolaList.IndexOf(card) + 1} - {card.Name}" == actionResponse.Choice);

                if (onglet is null)
                    return;

                // PDF regulations are downloaded and opened with the pdf MIME type; any other
                // format opens in a web modal with the encoded URL.
                if (onglet.RegulationFormat.ToLower().Contains("pdf"))
                {
                    var path = await UrlHelper.DownloadFileAsync(onglet.RegulationUrl, Business.Resources.TextResources.Jeux_Reglement_TitreFichier, true);
                    var _openFile = new OpenFileHelper();
                    _openFile.OpenFileFromPath(path, "application/pdf");
                }
                else
                {
                    NavigationService.PushModal(new WebContentModalViewModel(UrlHelper.UrlEncode(onglet.RegulationUrl), TextResources.Jeux_ReglementModal_TitreVue));
                }
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Desole, TextResources.Commun_PasDeConnexion_Description);
            }
        }

        public override bool CanAccessToService()
        {
            // Access is refused while the GET_TOMBOLAHOME service is in maintenance.
            return !ServiceDescriptor.GET_TOMBOLAHOME.IsInMaintenance();
        }
        #endregion
    }
}
