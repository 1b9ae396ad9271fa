/*
 * Backs the page listing the user's activated avantages, which the base class loads first from
 * cache and then from the server. Both loads go through LoadDataAsync: it refreshes the set of ids
 * to flag as new, asks AvantagesManager which activated avantages to show, and rebuilds the item
 * view models only when that list or the new flags changed. Each item gets callbacks into this
 * page for the loader, for removing itself and for the see-more footer. A removal updates the
 * counter and the empty and hidden-avantage states here. OnAppearing clears the new-indicator flag
 * so every appearance recomputes which avantages are new.
 */
using System.Threading.Tasks;
using System;
using Bill.Business.Utils.Helpers;
using Bill.ViewModels.Avantages.Activation;
using Bill.Models.Avantages;
using Bill.Business.Services.Statistics;
using Bill.Core.Collections;
using System.Collections.Generic;
using Bill.Business.Models.Avantages;
using Xamarin.Forms;
using Bill.Business.Resources;
using Bill.ViewModels.Avantages.Activated.Item;
using Bill.Business.Models.Services;
using Bill.Business.Utils.Extensions;
using System.Linq;
using Bill.Services;
using Bill.ViewModels.Avantages.Hidden;
using Bill.ViewModels;
using Bill.Business.Services;
using Bill.Business.Services.Http;

namespace Bill.ViewModels.Avantages.Activated
{
    public class AvantagesActivatedListViewModel : PageViewModelCacheAware
    {
        #region Private Member
        /// <summary>
        /// Mirrors AvantagesActivatedList.Count and is written only by UpdateCounters.
        /// </summary>
        private int _avantagesActivatedCount;
        private bool _isSeeMoreVisible = true; //true par défaut pour laisser le temps à la requêtes de retourner les premiers résultats

        /// <summary>
        /// The DTO list the current items were built from; LoadDataAsync compares against it to
        /// skip a rebuild.
        /// </summary>
        private List<AvantageResponse> _currentAvantageActivatedDtoList;
        /// <summary>
        /// Ids to flag as new, filled by CompareNewAvantagesAsync before any item is built, because
        /// IsAvantageNew reads it during the build.
        /// </summary>
        private List<string> _avantageDisplayedForTheFirstTimeList;
        private bool _hasHiddenAvantage;
        /// <summary>
        /// Set only after a server load, so the cache load and the following server load both
        /// compute new ids on each appearance.
        /// </summary>
        private bool _hasNewIndicatorsBeenProcessed = false;
        #endregion

        #region Bindable Properties
        public int AvantagesActivatedCount
        {
            get => _avantagesActivatedCount;
            set
            {
                // The label is raised only when SetDataBoundProperty reports a change, since it is
                // computed from this count.
                if (SetDataBoundProperty(ref _avantagesActivatedCount, value))
                {
                    OnPropertyChanged(nameof(AvantagesActivatedLabel));
                }
            }
        }

        public bool IsSeeMoreVisible { get => _isSeeMoreVisible; set => SetDataBoundProperty(ref _isSeeMoreVisible, value); }

        public bool HasHiddenAvantage { get => _hasHiddenAvantage; set => SetDataBoundProperty(ref _hasHiddenAvantage, value); }

        /// <summary>
        /// Has no backing field, so UpdateButtonsVisibility raises its change by hand after the
        /// list changes.
        /// </summary>
        public bool HasAvantages => (AvantagesActivatedList != null && AvantagesActivatedList.Any());
        #endregion Bindable Properties

        #region Public Properties
        public ObservableRangeCollection<AvantageActivatedItemViewModel> AvantagesActivatedList { get; } = new ObservableRangeCollection<AvantageActivatedItemViewModel>();

        /// <summary>
        /// A count of 0 or 1 uses the singular text and 2 or more the plural, e.g. 3 gives the
        /// plural text with 3.
        /// </summary>
        public string AvantagesActivatedLabel => AvantagesActivatedCount > 1 ? string.Format(TextResources.Avantage_Activer_EnTete, AvantagesActivatedCount) : string.Format(TextResources.Avantage_Activer_EnTeteSingulier, AvantagesActivatedCount);
        #endregion

        #region Commands
        /// <summary>
        /// Expression-bodied, so a new Command is created on each read.
        /// </summary>
        public Command ShowMoreAvantageCommand => new Command(ShowMoreAvantage);
        public Command ShowHiddenCommand => new Command(ShowHiddenAvantages);
        public Command GoToRootCommand => new Command(() => NavigationService.PopToRoot());
        #endregion

        #region CST
        public AvantagesActivatedListViewModel()
            : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Avantages, BatchProxyService.TrackView.None, true)
        {
        }
        #endregion CST

        #region Methods Override
        public override void OnAppearing()
        {
            base.OnAppearing();
            //on doit pouvoir réactualiser les new indicator à chaque fois
            _hasNewIndicatorsBeenProcessed = false;
        }

        /// <summary>
        /// Both overrides share LoadDataAsync; only the flag differs, choosing the cache read or
        /// the server fetch.
        /// </summary>
        public override Task<bool> LoadDataFromCache() => LoadDataAsync(false);
        public override Task<bool> LoadDataFromServer() => LoadDataAsync(true);
        #endregion Methods Override

        #region Public Methods
        public bool IsAvantageNew(AvantageResponse avantage) =>
            _avantageDisplayedForTheFirstTimeList.Any(avantageId => avantage.Id == avantageId);
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns false when the response failed, leaving the displayed items untouched; otherwise
        /// returns whether any items remain.
        /// </summary>
        async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            var cacheService = DependencyService.Get<CRCCacheService>();
            AvantagesInfoResponse avantagesInfo;
            if (!loadFromServer)
                avantagesInfo = await cacheService.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken, true);
            else
                avantagesInfo = await cacheService.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);


            if (!avantagesInfo.IsSuccessful)
                return false;

            // Must run before the items are built, since each item's new flag comes from the list
            // this fills.
            await CompareNewAvantagesAsync(avantagesInfo, loadFromServer);

            List<AvantageResponse> avantageActivatedDtos = await AvantagesManager.Current.GetAvantageActivatedListToDisplayAsync(avantagesInfo);

            //Pour ne pas recharger la liste pour rien, on check la list actuelle avec la potentielle nouvelle
            if (_currentAvantageActivatedDtoList.IsEqualWith(avantageActivatedDtos) && (_avantageDisplayedForTheFirstTimeList == null || !_avantageDisplayedForTheFirstTimeList.Any()))
                return HasAvantages;

            // Only reached when the list differs or some ids are new, so the page is not rebuilt
            // for an identical result.
            _currentAvantageActivatedDtoList = avantageActivatedDtos;

            // Each item can toggle the page loader, remove itself through
            // RemoveAvantageActivatedItem and show or hide the see-more footer.
            var avantageActivatedList = avantageActivatedDtos.Select(avantage => new AvantageActivatedItemViewModel(avantage, IsAvantageNew(avantage), isLoading => IsLoading = isLoading, RemoveAvantageActivatedItem, ChangeSeeMoreVisibility)).ToList();
            AvantagesActivatedList.ReplaceRange(avantageActivatedList);

            UpdateCounters();

            // Awaited so HasHiddenAvantage is current before the result is returned to the base
            // loader.
            await UpdateButtonsVisibility();
            return HasAvantages;
        }

        /// <summary>
        /// The cache pass computes new ids but leaves the flag unset, so the server pass compares
        /// again. Only the server pass stores the activated id list, which later comparisons use as
        /// their reference.
        /// </summary>
        private async Task CompareNewAvantagesAsync(AvantagesInfoResponse avantagesInfo, bool loadFromServer)
        {
            if (!_hasNewIndicatorsBeenProcessed)
            {
                // A null activated list counts as empty, so the comparison still runs.
                var idAvantagesActivatedList = avantagesInfo.AvantagesActivated?.Select(avantage => avantage.Id).ToList() ?? new List<string>();
                _avantageDisplayedForTheFirstTimeList = await AvantagesManager.Current.CompareNewAvantagesActivatedAsync(idAvantagesActivatedList);

                if (loadFromServer)
                {
                    _hasNewIndicatorsBeenProcessed = true;
                    await AvantagesManager.Current.CacheAvantagesActivatedIdListAsync(idAvantagesActivatedList);
                }
            }
        }

        /// <summary>
        /// Called by an item after it hides itself; returns the index the item had before removal.
        /// </summary>
        int RemoveAvantageActivatedItem(AvantageActivatedItemViewModel avantageActivatedItemViewModel)
        {
            var position = AvantagesActivatedList.IndexOf(avantageActivatedItemViewModel);
            AvantagesActivatedList.RemoveAt(position);

            UpdateCounters();
            // Not awaited, so this synchronous callback can return the position at once.
            UpdateButtonsVisibility().FireAndForget();

            return position;
        }

        private async Task UpdateButtonsVisibility()
        {
            OnPropertyChanged(nameof(HasAvantages));
            // Asked of AvantagesManager each time, so removals and reloads both refresh the
            // hidden-avantages button.
            HasHiddenAvantage = await AvantagesManager.Current.GotAvantageHiddenAsync();
        }

        void ChangeSeeMoreVisibility(bool isVisible) => IsSeeMoreVisible = isVisible;

        private void ShowMoreAvantage() => NavigationService.Push<AvantagesActivableListViewModel>(false);

        void UpdateCounters()
        {
            AvantagesActivatedCount = AvantagesActivatedList.Count;
        }
        private void ShowHiddenAvantages() => NavigationService.Push<AvantagesHiddenListViewModel>();
        #endregion Private Methods
    }
}
