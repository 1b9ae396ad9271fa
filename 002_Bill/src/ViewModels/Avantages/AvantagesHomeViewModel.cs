/*
 * Drives the benefits home screen by loading a benefits summary, a game access list and, on server
 * loads only, a promotional banner, then exposing counts, visibility flags and navigation commands
 * to the page. The base class calls LoadDataFromCache and LoadDataFromServer. Both go through
 * LoadDataAsync, with a flag that picks a cached read or a server fetch of the same descriptors.
 * Each section keeps its last accepted response and rebuilds its state only when a new successful
 * response differs from it, so unchanged data leaves the bound properties alone.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.Banners;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using Bill.ViewModels.Avantages.Activated;
using Bill.ViewModels.Avantages.Activation;
using Bill.ViewModels.Home;
using Bill.ViewModels.Jeux;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages
{
    public class AvantagesHomeViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Last applied responses, compared with IsEqualWith so that a server fetch returning the
        /// same content as the cache read does not rebuild the screen. Both stay null until the
        /// first successful load.
        /// </summary>
        private JeuAccessResponse? _oldJeuAccessList;
        private AvantagesInfoResponse? _oldAvantagesInfo;

        #region Properties

        public bool IsBackVisible => NavigationService.CanGoBack;

        /// <summary>
        /// Uses the plural wording only above one, so a count of 0 or 1 selects the singular
        /// resource. This computed property is refreshed through the BonsActivatedCount setter,
        /// since it raises no change on its own.
        /// </summary>
        public string BonActivatedText => BonsActivatedCount > 1
            ? Business.Resources.TextResources.Avantages_OnBoarding_BonActivated
            : Business.Resources.TextResources.Avantages_OnBoarding_BonActivactedSingulier;

        public string BonToActivateText => BonToActivateCount > 1
            ? Business.Resources.TextResources.Avantages_OnBoarding_BonToActivate
            : Business.Resources.TextResources.Avantages_OnBoarding_BonToActivateSingulier;

        private bool _isAvantageActivableVisible;

        public bool IsAvantageActivableVisible
        {
            get => _isAvantageActivableVisible;
            set => SetDataBoundProperty(ref _isAvantageActivableVisible, value);
        }

        private bool _isAvantageActivatedVisible;

        public bool IsAvantageActivatedVisible
        {
            get => _isAvantageActivatedVisible;
            set => SetDataBoundProperty(ref _isAvantageActivatedVisible, value);
        }


        private int _bonToActivateCount;
        private int _bonsActivatedCount;

        public int BonsActivatedCount
        {
            get => _bonsActivatedCount;
            private set
            {
                // SetDataBoundProperty reports whether the value changed, and only then is the
                // dependent text re-announced. For example, going from 1 to 3 switches to the
                // plural string.
                if (SetDataBoundProperty(ref _bonsActivatedCount, value))
                    OnPropertyChanged(nameof(BonActivatedText));
            }
        }

        public int BonToActivateCount
        {
            get => _bonToActivateCount;
            private set
            {
                if (SetDataBoundProperty(ref _bonToActivateCount, value))
                    OnPropertyChanged(nameof(BonToActivateText));
            }
        }

        private ObservableRangeCollection<JeuAccessItemViewModel> _gameAccessList = new ObservableRangeCollection<JeuAccessItemViewModel>();

        public ObservableRangeCollection<JeuAccessItemViewModel> GameAccessList
        {
            get => _gameAccessList;
            set => SetDataBoundProperty(ref _gameAccessList, value);
        }

        private bool _hasGames;

        public bool HasGames
        {
            get => _hasGames;
            set => SetDataBoundProperty(ref _hasGames, value);
        }

        private BannerItemViewModel? _banner;

        public BannerItemViewModel? Banner
        {
            get => _banner;
            private set
            {
                // IsBannerVisible follows the banner only when the reference actually changes, so
                // assigning null a second time raises nothing.
                if (SetDataBoundProperty(ref _banner, value))
                    IsBannerVisible = _banner != null;
            }
        }

        private bool _isBannerVisible;

        public bool IsBannerVisible
        {
            get => _isBannerVisible;
            set => SetDataBoundProperty(ref _isBannerVisible, value);
        }

        private bool _hasNewAvantagesActivable;

        public bool HasNewAvantagesActivable
        {
            get => _hasNewAvantagesActivable;
            set => SetDataBoundProperty(ref _hasNewAvantagesActivable, value);
        }

        private bool _hasNewAvantagesActivated;

        public bool HasNewAvantagesActivated
        {
            get => _hasNewAvantagesActivated;
            set => SetDataBoundProperty(ref _hasNewAvantagesActivated, value);
        }

        private bool _hasNoAvantageOrGameOrBanner;

        public bool HasNoAvantageOrBannerOrGame
        {
            get => _hasNoAvantageOrGameOrBanner;
            set => SetDataBoundProperty(ref _hasNoAvantageOrGameOrBanner, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each get builds a new Command, and no state is kept between instances.
        /// </summary>
        public Command ShowAvantagesActivableCommand
        {
            get
            {
                return new Command(ShowAvantagesActivable);
            }
        }

        public Command ShowAvantagesActivatedCommand
        {
            get
            {
                return new Command(ShowAvantagesActivated);
            }
        }

        public CommandAsync BannerTappedCommand
        {
            get
            {
                return new CommandAsync(BannerTappedAsync);
            }
        }

        #endregion

        #region ViewModel life cycle

        /// <summary>
        /// Passes the cache-then-server loading mode and this screen's statistics module to the
        /// base class.
        /// </summary>
        public AvantagesHomeViewModel() : base(LoadingMode.LoadFromCacheThenServer, Business.Services.Statistics.StatisticsInfo.Modules.Avantages)
        {
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync(false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }


        /// <summary>
        /// Benefits and games load first and the banner after, because the empty-state flag below
        /// reads the flags those steps set. On a cache load, IsBannerVisible keeps whatever the
        /// previous server load left, which is false on the first load. Returns true if either the
        /// benefits or the games section applied new data; the banner never affects the result.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            var hasAvantagesData = await LoadAvantagesDataAsync(loadFromServer);
            var hasJeuxData = await LoadJeuxDataAsync(loadFromServer);

            if (loadFromServer)
                await LoadBannerAsync();

            // Example: with no banner and no games but new activable benefits, this is false and
            // the empty state stays hidden.
            HasNoAvantageOrBannerOrGame = !IsBannerVisible && !HasGames && !HasNewAvantagesActivable && !HasNewAvantagesActivated;

            return hasAvantagesData || hasJeuxData;
        }

        private async Task<bool> LoadAvantagesDataAsync(bool loadFromServer)
        {
            // When this service is switched off, both benefit sections are hidden and no cache or
            // network call is made.
            if (!ServiceDescriptor.LISTE_AVANTAGES.IsActivated())
            {
                IsAvantageActivableVisible = IsAvantageActivatedVisible = false;
                return false;
            }

            var crcCahce = DependencyService.Get<CRCCacheService>();

            // FetchAsync goes to the server and Get reads the cached copy; both use the view
            // model's cancellation token.
            var avantagesInfo = loadFromServer
                ? await crcCahce.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken) 
                : await crcCahce.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);

            // A failed response, or one equal to the last applied one, returns false and keeps the
            // current counts and flags as they are.
            if (avantagesInfo.IsSuccessful && !avantagesInfo.IsEqualWith(_oldAvantagesInfo))
            {
                // Stored as soon as it is accepted, so the next load compares against this
                // response.
                _oldAvantagesInfo = avantagesInfo;

                // The manager derives the lists to display from the raw response, and only their
                // counts are kept here.
                var avantagesActivables = await Models.Avantages.AvantagesManager.Current.GetAvantageActivableListToDisplayAsync(avantagesInfo);
                var avantagesActivated = await Models.Avantages.AvantagesManager.Current.GetAvantageActivatedListToDisplayAsync(avantagesInfo);

                BonToActivateCount = avantagesActivables.Count;
                BonsActivatedCount = avantagesActivated.Count;

                IsAvantageActivableVisible = true;

                // The activated section also depends on HasAccount from the base class, while the
                // activable one is shown whenever data was accepted.
                IsAvantageActivatedVisible = HasAccount;

                await SetNewIndicatorsAsync(avantagesInfo);

                return true;
            }

            return false;
        }

        private async Task<bool> LoadJeuxDataAsync(bool loadFromServer)
        {
            var crcCahce = DependencyService.Get<CRCCacheService>();
            JeuAccessResponse? jeuAccessResponse = null;

            if (loadFromServer)
                jeuAccessResponse = await crcCahce.FetchAsync<JeuAccessResponse>(ServiceDescriptor.HOME_GAME_ACCESS_LIST, ViewModelCancellationToken);
            else
                jeuAccessResponse = await crcCahce.Get<JeuAccessResponse>(ServiceDescriptor.HOME_GAME_ACCESS_LIST, ViewModelCancellationToken);

            // Uses the same change check as the benefits section: a failed or unchanged response
            // leaves the games list untouched and returns false.
            if (jeuAccessResponse.IsSuccessful && !jeuAccessResponse.IsEqualWith(_oldJeuAccessList))
            {
                _oldJeuAccessList = jeuAccessResponse;

                // The bound collection is replaced on the UI thread, and HasGames is set in the
                // same callback so it matches the list contents. For example, an empty
                // JeuxResponse clears the list and sets HasGames to false.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    GameAccessList.ReplaceRange(jeuAccessResponse.JeuxResponse
                                                       .Select(jeu => new JeuAccessItemViewModel(jeu)));

                    HasGames = GameAccessList.Any();
                });

                return true;
            }

            return false;
        }

        /// <summary>
        /// Called only on server loads. A failed fetch keeps the current banner; a successful one
        /// shows the first banner returned, or clears it when the list is null or empty.
        /// </summary>
        private async Task LoadBannerAsync()
        {
            var response = await DependencyService.Get<CRCCacheService>()
                                         .FetchAsync<BannerListResponse>(ServiceDescriptor.BANNERS, ViewModelCancellationToken, payload: new BannerPayload(BannerPayload.BannerPage.Avantage));

            if (response.IsSuccessful)
            {
                if (response.Banners?.Any() == true)
                    Banner = new BannerItemViewModel(response.Banners.First());
                else
                    Banner = null;
            }
        }

        /// <summary>
        /// A missing activable or activated list becomes an empty id list. Each list is passed to
        /// the manager's comparison, and its flag is true when at least one id comes back.
        /// </summary>
        private async Task SetNewIndicatorsAsync(AvantagesInfoResponse avantagesInfo)
        {
            var avantagesActivablesIdList = avantagesInfo.AvantagesActivable?.Select(avantage => avantage.Id)
                                                         .ToList() ?? new System.Collections.Generic.List<string>();
            var avantagesActivatedList = avantagesInfo.AvantagesActivated?.Select(avantage => avantage.Id)
                                                      .ToList() ?? new System.Collections.Generic.List<string>();
            var newAvantageIdList = await AvantagesManager.Current.CompareNewAvantagesActivableAsync(avantagesActivablesIdList);

            HasNewAvantagesActivable = newAvantageIdList.Any();

            newAvantageIdList = await AvantagesManager.Current.CompareNewAvantagesActivatedAsync(avantagesActivatedList);

            HasNewAvantagesActivated = newAvantageIdList.Any();
        }

        #endregion

        #region Private helpers

        private void ShowAvantagesActivable()
        {
            NavigationService.Push<AvantagesActivableListViewModel>();
        }

        private void ShowAvantagesActivated()
        {
            NavigationService.Push<AvantagesActivatedListViewModel>();
        }

        /// <summary>
        /// Because the navigation task is returned rather than awaited, the catch only sees
        /// exceptions thrown while starting the call. Those are logged and the command completes
        /// normally.
        /// </summary>
        private Task BannerTappedAsync()
        {
            try
            {
                return NavigationService.OpenWebUrlAsync(Banner.Url, Banner.Libelle, Banner.OpenInWebview);
            }
            catch (Exception exception)
            {
                Logger.WriteLog($"AvantagesHome - BannerTapped launch uri: {exception.Message}");
                return Task.CompletedTask;
            }
        }

        #endregion
    }
}
