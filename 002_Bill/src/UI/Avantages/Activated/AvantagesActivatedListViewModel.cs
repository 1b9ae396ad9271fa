/*
 * A view model that lists the user's activated avantages and marks the ones being shown for the
 * first time. Loading runs through LoadDataAsync, first from the cache and then from the server,
 * as set in the base constructor. Each load works out the new avantage IDs, then rebuilds the item
 * view models only when the list changed or new IDs exist, and refreshes the counter and button
 * flags. Each item receives callbacks that let it drive IsLoading, remove itself from the list and
 * toggle the see-more button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Data;
using Bill.Models.Avantages;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Activated.Item;
using Bill.UI.Avantages.Activation;
using Bill.UI.Avantages.Hidden;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.UI.Avantages.Activated
{
    public class AvantagesActivatedListViewModel : PageViewModelCacheAware
    {
        private int _avantagesActivatedCount;

        private bool _isSeeMoreVisible = true;
        private List<AvantageResponse> _currentAvantageActivatedDtoList;
        /// <summary>
        /// IDs returned by CompareNewAvantagesAsync as activated but not seen before; IsAvantageNew
        /// reads it while the items are built.
        /// </summary>
        private List<String> _avantageDisplayedForTheFirstTimeList;
        private bool _hasHiddenAvantage;
        /// <summary>
        /// Once true, later loads reuse the earlier new-ID list until OnAppearing clears this flag
        /// again.
        /// </summary>
        private bool _hasNewIndicatorsBeenProcessed;

        public int AvantagesActivatedCount
        {
            get => _avantagesActivatedCount;
            set
            {
                // The label text depends on the count, so its change is raised only when
                // SetDataBoundProperty reports that the value changed.
                if (SetDataBoundProperty(ref _avantagesActivatedCount, value))
                {
                    OnPropertyChanged(nameof(AvantagesActivatedLabel));
                }
            }
        }

        public bool IsSeeMoreVisible
        {
            get => _isSeeMoreVisible;
            set => SetDataBoundProperty(ref _isSeeMoreVisible, value);
        }

        public bool HasHiddenAvantage
        {
            get => _hasHiddenAvantage;
            set => SetDataBoundProperty(ref _hasHiddenAvantage, value);
        }

        public ObservableRangeCollection<AvantageActivatedItemViewModel> AvantagesActivatedList { get; set; } =
            new ObservableRangeCollection<AvantageActivatedItemViewModel>();

        public bool HasAvantages => AvantagesActivatedList != null && AvantagesActivatedList.Any();

        /// <summary>
        /// Counts of 0 and 1 use the singular format, while a count of 3 uses the plural one.
        /// </summary>
        public string AvantagesActivatedLabel =>
            AvantagesActivatedCount <= 1
                ? string.Format(TextResources.Avantage_Activer_EnTeteSingulier, AvantagesActivatedCount)
                : string.Format(TextResources.Avantage_Activer_EnTete, AvantagesActivatedCount);

        /// <summary>
        /// Each read of these properties builds a new Command instance.
        /// </summary>
        public Command ShowMoreAvantageCommand => new Command(ShowMoreAvantage);
        public Command ShowHiddenCommand => new Command(ShowHiddenAvantages);
        public Command GoToRootCommand => new Command(() => NavigationService.PopToRoot());

        public AvantagesActivatedListViewModel() : base(LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.Avantage)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Cleared so that the next load compares and caches the activated IDs again.
            _hasNewIndicatorsBeenProcessed = false;
        }

        public override Task<bool> LoadDataFromCache() => LoadDataAsync(false);
        public override Task<bool> LoadDataFromServer() => LoadDataAsync(true);

        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            var crcCacheService = DependencyService.Get<CRCCacheService>();

            AvantagesInfoResponse avantagesInfo =
                !loadFromServer
                    ? await crcCacheService.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES,
                        ViewModelCancellationToken, true)
                    : await crcCacheService.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES,
                        ViewModelCancellationToken);

            // On failure the current list is left untouched and the load reports false.
            if (!avantagesInfo.IsSuccessful)
            {
                return false;
            }

            // Must run before the items are built, because IsAvantageNew reads the list it fills.
            await CompareNewAvantagesAsync(avantagesInfo, loadFromServer);

            var avantagesActivatedDto = await AvantagesManager.Current.GetAvantageActivatedListToDisplayAsync(avantagesInfo);

            // The list is also rebuilt when nothing changed but new IDs exist, so the new markers
            // still appear on identical data.
            if (!IxneliaHelperExtensions.IsEqualWith(_currentAvantageActivatedDtoList, avantagesActivatedDto) || _avantageDisplayedForTheFirstTimeList?.Any() == true)
            {
                _currentAvantageActivatedDtoList = avantagesActivatedDto;

                var newAvantagesActivatedList = avantagesActivatedDto.Select(avantage =>
                    new AvantageActivatedItemViewModel(
                        avantage,
                        IsAvantageNew(avantage),
                        isLoading => IsLoading = isLoading,
                        RemoveAvantageActivatedItem,
                        ChangeSeeMoreVisibility)).ToList();

                // The whole collection is swapped in one call rather than updated item by item.
                AvantagesActivatedList.ReplaceRange(newAvantagesActivatedList);

                UpdateCounters();

                await UpdateButtonsVisibility();
            }

            // The result reports whether any item is displayed, not whether the data changed.
            return HasAvantages;
        }

        /// <summary>
        /// A cache load fills the new-ID list but does not set the flag or store the IDs. The
        /// server load that follows therefore compares against the same stored list, and both
        /// passes mark the same items as new. Only the server pass stores the IDs and sets the
        /// flag.
        /// </summary>
        private async Task CompareNewAvantagesAsync(AvantagesInfoResponse avantagesInfo, bool hasToCache)
        {
            if (!_hasNewIndicatorsBeenProcessed)
            {
                List<string> idAvantagesActivatedList =
                    avantagesInfo.AvantagesActivated?.Select(avantage => avantage.Id).ToList()
                    ?? new List<string>();

                _avantageDisplayedForTheFirstTimeList =
                    await AvantagesManager.Current.CompareNewAvantagesActivatedAsync(idAvantagesActivatedList);

                if (hasToCache)
                {
                    _hasNewIndicatorsBeenProcessed = true;
                    await AvantagesManager.Current.CacheAvantagesActivatedIdListAsync(idAvantagesActivatedList);
                }
            }
        }

        /// <summary>
        /// Linear search over the new-ID list for each avantage.
        /// </summary>
        public bool IsAvantageNew(AvantageResponse avantage) =>
            _avantageDisplayedForTheFirstTimeList.Any(avantageId => avantage.Id == avantageId);

        /// <summary>
        /// Remove an item from the activated avantages
        /// </summary>
        /// <param name="avantageActivatedItemViewModel"></param>
        /// <returns>The position from where the avantage has been removed</returns>
        private int RemoveAvantageActivatedItem(AvantageActivatedItemViewModel avantageActivatedItemViewModel)
        {
            // The index is read before removal and returned to the item that called this method.
            var removedIndex = AvantagesActivatedList.IndexOf(avantageActivatedItemViewModel);
            AvantagesActivatedList.RemoveAt(removedIndex);
            UpdateCounters();
            // Not awaited, because this callback must return its index synchronously.
            UpdateButtonsVisibility().FireAndForget();

            return removedIndex;
        }

        private async Task UpdateButtonsVisibility()
        {
            OnPropertyChanged(nameof(HasAvantages));
            // Drives whether the hidden-avantages button is visible.
            HasHiddenAvantage = await AvantagesManager.Current.GotAvantageHiddenAsync();
        }

        private void ChangeSeeMoreVisibility(bool isVisible) => IsSeeMoreVisible = isVisible;

        private void ShowMoreAvantage() =>
            NavigationService.Push<AvantagesActivableListViewModel>(false, false);

        private void UpdateCounters()
        {
            // The count follows the displayed items, so it also drops when an item removes itself.
            AvantagesActivatedCount = AvantagesActivatedList.Count;
        }

        private void ShowHiddenAvantages() =>
            NavigationService.Push<AvantagesHiddenListViewModel>();
    }
}
