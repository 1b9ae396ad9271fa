/*
 * Backs the advantages home page by loading two independent data sets, the advantages summary and
 * the game access list, and exposing counts, "new" flags, an optional banner and a game list for
 * binding. LoadData awaits the advantages loader and then the game loader, from the cache or from
 * the server depending on its flag. Each loader remembers the last response it applied and skips
 * updating the bound properties when a server response is null or equal to it. The commands push
 * the activable or activated list pages, or open the banner link.
 */
using Bill.Core;
using Bill.Core.Collections;
using Bill.Models.Avantages;
using Bill.Models.Home;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Activated;
using Bill.UI.Avantages.Activation;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.Avantages
{
    public class AvantagesHomeViewModel : PageViewModelCacheAware
    {
        #region Fields

        /// <summary>
        /// Last applied responses, compared with each new response so that identical content does
        /// not refresh the UI again.
        /// </summary>
        private JeuAccessResponse _oldJeuAccessList;
        private AvantagesInfoResponse _oldAvantagesInfo;

        private int _avantagesToActivateCount;
        private int _bonsActivatedCount;
        private bool _hasGames;
        private BannerItemViewModel _banner;
        private bool _isBannerVisible;
        private bool _hasNewAvantagesActivable;
        private bool _hasNewAvantagesActivated;

        #endregion

        #region Properties

        /// <summary>
        /// The instance is kept and refilled through ReplaceRange in LoadJeuxData rather than
        /// replaced through the setter.
        /// </summary>
        ObservableRangeCollection<JeuAccessItemViewModel> _gameAccessList = new ObservableRangeCollection<JeuAccessItemViewModel>();
        public ObservableRangeCollection<JeuAccessItemViewModel> GameAccessList
        {
            get { return _gameAccessList; }
            set { SetDataBoundProperty(ref _gameAccessList, value); }
        }

        public int BonsActivatedCount
        {
            get { return _bonsActivatedCount; }
            private set { SetDataBoundProperty(ref _bonsActivatedCount, value); }
        }

        public BannerItemViewModel Banner
        {
            get { return _banner; }
            private set
            {
                // IsBannerVisible is only recomputed when SetDataBoundProperty reports a change,
                // so assigning the same banner leaves visibility untouched.
                if (SetDataBoundProperty(ref _banner, value))
                {
                    IsBannerVisible = _banner != null;
                }
            }
        }

        public bool IsBannerVisible
        {
            get { return _isBannerVisible; }
            set { SetDataBoundProperty(ref _isBannerVisible, value); }
        }

        public int AvantagesActivableCount
        {
            get { return _avantagesToActivateCount; }
            private set { SetDataBoundProperty(ref _avantagesToActivateCount, value); }
        }

        public bool HasGames
        {
            get { return _hasGames; }
            set { SetDataBoundProperty(ref _hasGames, value); }
        }

        public bool HasNewAvantagesActivable
        {
            get { return _hasNewAvantagesActivable; }
            set { SetDataBoundProperty(ref _hasNewAvantagesActivable, value); }
        }

        public bool HasNewAvantagesActivated
        {
            get { return _hasNewAvantagesActivated; }
            set { SetDataBoundProperty(ref _hasNewAvantagesActivated, value); }
        }

        public bool IsRegistered
        {
            get
            {
                // Computed on every read with no backing field, so nothing raises a change
                // notification for it when the account changes.
                return App.AppContext.CurrentAccount != null;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new Command instance around the same private method.
        /// </summary>
        public Command ShowAvantagesActivableCommand
        {
            get
            {
                return new Command(() => ShowAvantagesActivable());
            }
        }

        public Command ShowAvantagesActivatedCommand
        {
            get
            {
                return new Command(() => ShowAvantagesActivated());
            }
        }

        public CommandAsync BannerTappedCommand
        {
            get
            {
                return new CommandAsync(() => BannerTappedAsync());
            }
        }

        #endregion

        #region Methods

        public AvantagesHomeViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Avantage, BatchProxyService.TrackView.None)
        {
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadData(false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadData(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Forces bindings to re-read IsRegistered, since its value comes from App.AppContext
            // and may have changed while the page was hidden.
            OnPropertyChanged("IsRegistered");
        }

        private async Task<bool> LoadData(bool fromServer)
        {
            // Both loaders run one after the other even if the first returns false. Example:
            // unchanged advantages give false and a changed game list gives true, so the result is
            // true.
            var loadingAvantagesData = await LoadAvantagesData(fromServer);

            var loadingJeuxData = await LoadJeuxData(fromServer);

            return loadingAvantagesData || loadingJeuxData;
        }

        private async Task<bool> LoadAvantagesData(bool loadFromServer)
        {
            var service = DependencyService.Get<CRCCacheService>();

            AvantagesInfoResponse avantagesInfo;

            // On commence par récupérer la liste du cache
            if (!loadFromServer)
            {
                // The cache path does not compare with _oldAvantagesInfo, so any non-null cached
                // value is applied.
                avantagesInfo = await service.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);

                if (avantagesInfo is null)
                {
                    // Cache vide, on ne fait rien (on attend que la requête soit finie)
                    return false;
                }
            }
            else
            {
                avantagesInfo = await service.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);

                // && binds tighter than ||, so the check reads: null, or a previous response
                // exists and equals this one.
                if (avantagesInfo is null || _oldAvantagesInfo != null && _oldAvantagesInfo.IsEqualWith(avantagesInfo))
                {
                    // Même contenu, on ne met pas à jour l'UI pour éviter de refaire l'animation de chargement
                    return false;
                }
            }

            // Stored before the display lists are built, so the next server response is compared
            // against this one.
            _oldAvantagesInfo = avantagesInfo;

            var avantagesActivableResponse = await AvantagesManager.Current.GetAvantageActivableListToDisplayAsync(avantagesInfo);
            var avantagesActivatedResponse = await AvantagesManager.Current.GetAvantageActivatedListToDisplayAsync(avantagesInfo);

            // The counts come from the lists the manager prepares for display, which can differ
            // from the raw lists in avantagesInfo.
            AvantagesActivableCount = avantagesActivableResponse.Count;
            BonsActivatedCount = avantagesActivatedResponse.Count;

            await SetNewIndicatorsAsync(avantagesInfo);

            // Assigning null hides the banner through the Banner setter.
            Banner = avantagesInfo.Banner != null ? new BannerItemViewModel(avantagesInfo.Banner) : null;

            return true;
        }

        private async Task<bool> LoadJeuxData(bool loadFromServer)
        {
            var service = DependencyService.Get<CRCCacheService>();
            JeuAccessResponse jeuAccessResponse = null;

            if (!loadFromServer)
            {
                jeuAccessResponse = await service.Get<JeuAccessResponse>(ServiceDescriptor.HOME_GAME_ACCESS_LIST, ViewModelCancellationToken);

                // Unlike the advantages cache path, this one also skips a cached list equal to the
                // last applied one.
                if (jeuAccessResponse is null || _oldJeuAccessList != null && _oldJeuAccessList.IsEqualWith(jeuAccessResponse))
                {
                    return false;
                }

                _oldJeuAccessList = jeuAccessResponse;
            }
            else
            {
                jeuAccessResponse = await service.FetchAsync<JeuAccessResponse>(ServiceDescriptor.HOME_GAME_ACCESS_LIST, ViewModelCancellationToken);

                // Server responses must also report IsSuccessful, so a failed call keeps the
                // current game list.
                if (jeuAccessResponse is null || !jeuAccessResponse.IsSuccessful || _oldJeuAccessList != null && _oldJeuAccessList.IsEqualWith(jeuAccessResponse))
                {
                    return false;
                }
            }

            _oldJeuAccessList = jeuAccessResponse;

            // GameAccessList is bound to the view, so the replacement and HasGames are set
            // together on the UI thread.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                GameAccessList.ReplaceRange(jeuAccessResponse.JeuxResponse.Select(jeu => new JeuAccessItemViewModel(jeu)));
                // Becomes false when the response has no games, for example after the list is
                // replaced by an empty one.
                HasGames = GameAccessList.Any();
            });

            return true;
        }

        private async Task SetNewIndicatorsAsync(AvantagesInfoResponse avantagesInfo)
        {
            // Indicateurs "New"
            var activableAvantagesIds = avantagesInfo.AvantagesActivable.Select(avantage => avantage.Id).ToList();
            // The ids come from the raw response lists, not from the display lists used for the
            // counts.
            var idAvantagesActivatedList = avantagesInfo.AvantagesActivated.Select(avantage => avantage.Id).ToList();

            // Each flag is true when the manager's comparison returns at least one id.
            var newAvantagesActivable = await AvantagesManager.Current.CompareNewAvantagesActivableAsync(activableAvantagesIds);
            HasNewAvantagesActivable = newAvantagesActivable.Any();

            var newAvantagesActivated = await AvantagesManager.Current.CompareNewAvantagesActivatedAsync(idAvantagesActivatedList);
            HasNewAvantagesActivated = newAvantagesActivated.Any();
        }

        private void ShowAvantagesActivable()
        {
            // Pushes the activable advantages list page.
            NavigationService.Push<AvantagesActivableListViewModel>();
        }

        private void ShowAvantagesActivated()
        {
            // Pushes the activated advantages list page.
            NavigationService.Push<AvantagesActivatedListViewModel>();
        }

        private Task BannerTappedAsync()
        {
            try
            {
                // If Banner is null, or the call throws before returning a task, the exception is
                // logged and a completed task is returned. Failures inside the returned task are
                // not caught here.
                return NavigationService.OpenWebUrlAsync(Banner.Url, Banner.Libelle, Banner.OpenInWebview);
            }
            catch (Exception err)
            {
                Logger.WriteLog($"AvantagesHome - BannerTapped launch uri: {err.Message}");
                return Task.CompletedTask;
            }
        }

        #endregion
    }
}
