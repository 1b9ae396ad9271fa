/*
 * Backs a page listing the user's activated benefits, filled first from the cache and then from
 * the server, as the base class's loading mode asks. Both loads go through LoadDataAsync, which
 * turns the fetched AvantagesInfo into item view models. Each item gets callbacks to toggle the
 * page's busy state, remove itself and set the see-more visibility. After every change to the
 * list, the count and the hidden-benefits flag are refreshed so that bound labels and buttons
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Core.UI.MVVM;
using Bill.Data;
using Bill.Models.Avantages;
using Bill.Models.GeoLocation;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Item;
using Bill.UI.Avantages.Activation;
using Bill.Utils.Extensions;
using Bill.Utils.Logs;
using Xamarin.Forms;

namespace Bill.UI.Avantages
{
    public class AvantagesActivatedListViewModel : PageViewModelCacheAware
    {
        private int _avantagesActivatedCount;
        private bool _gotHiddenAvantage;
        private bool _isSeeMoreVisible = true;
        
        /// <summary>
        /// Display list from the last load that rebuilt the items; each new result is compared with
        /// it so that an unchanged list leaves the existing item view models in place.
        /// </summary>
        private List<Models.Avantages.Bon> _currentAvantageActivatedDtoList;

        public ObservableRangeCollection<AvantageActivatedItemViewModel> AvantagesActivatedList { get; set; }

        public int AvantagesActivatedCount
        {
            get => _avantagesActivatedCount;
            set
            {
                // The label text depends on the count, so its change is announced only when the
                // setter reports that the count really changed.
                if (SetDataBoundProperty(ref _avantagesActivatedCount, value)) OnPropertyChanged(nameof(AvantagesActivatedLabel));
            }
        }

        public bool IsSeeMoreVisible
        {
            get => _isSeeMoreVisible;
            set => SetDataBoundProperty(ref _isSeeMoreVisible, value);
        }

        public bool GotHiddenAvantage
        {
            get => _gotHiddenAvantage;
            set => SetDataBoundProperty(ref _gotHiddenAvantage, value);
        }

        /// <summary>
        /// Computed, so it raises no notification of its own; UpdateButtonsVisibility announces it
        /// after each change to the list.
        /// </summary>
        public bool GotAvantages => AvantagesActivatedList != null && AvantagesActivatedList.Any();

        /// <summary>
        /// Counts above one use the plural resource and anything else uses the singular one: a
        /// count of 3 formats the plural text with 3, while a count of 0 or 1 formats the singular
        /// text.
        /// </summary>
        public string AvantagesActivatedLabel => AvantagesActivatedCount > 1
            ? string.Format(TextResources.Avantage_Activer_EnTete, AvantagesActivatedCount)
            : string.Format(TextResources.Avantage_Activer_EnTeteSingulier, AvantagesActivatedCount);

        public Command ShowMoreAvantageCommand => new Command(ShowMoreAvantage);
        public Command ShowHiddenCommand => new Command(ShowHiddenAvantages);
        public Command GoToRootCommand => new Command(() => NavigationService.PopToRoot());

        public AvantagesActivatedListViewModel() : base(LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.Avantage, TrackView.None)
        {
            AvantagesActivatedList = new ObservableRangeCollection<AvantageActivatedItemViewModel>();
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
        /// Returns false when no AvantagesInfo is obtained; otherwise it returns whether the
        /// displayed list holds any item.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            CRCCacheService crcCacheService = DependencyService.Get<CRCCacheService>();
            AvantagesInfo avantagesInfo;
            if (!loadFromServer)
            {
                avantagesInfo =
                    await crcCacheService.Get<AvantagesInfo>(ServiceDescriptor.LISTE_AVANTAGES,
                        ViewModelCancellationToken,
                        true);
            }
            else
            {
                avantagesInfo = await crcCacheService.FetchAsync<AvantagesInfo>(ServiceDescriptor.LISTE_AVANTAGES,
                    ViewModelCancellationToken);
            }

            if (avantagesInfo is null)
                return false;

            List<Models.Avantages.Bon> avantageActivatedDtoList =
                await AvantagesManager.GetAvantageActivatedListToDisplayAsync(avantagesInfo);

            // When the computed list matches the previous one, the items are not rebuilt and the
            // counters are left as they are.
            if (_currentAvantageActivatedDtoList.IsEqualWith(avantageActivatedDtoList))
                return GotAvantages;

            _currentAvantageActivatedDtoList = avantageActivatedDtoList;

            // Each item receives a setter for this page's IsLoading, the removal callback and the
            // see-more callback, so actions taken on an item act on this view model.
            List<AvantageActivatedItemViewModel> otherAvantageList =
                avantageActivatedDtoList
                    .Select(otherBon => new AvantageActivatedItemViewModel(otherBon,
                        isLoading => IsLoading = isLoading,
                        RemoveAvantageActivatedItem, ChangeSeeMoreVisibility))
                    .ToList();
            AvantagesActivatedList.ReplaceRange(otherAvantageList);
            
            UpdateCounters();
            // Awaited so that the hidden flag is set before the load reports its result.
            await UpdateButtonsVisibility();

            return GotAvantages;
        }

        /// <summary>
        /// Called by an item to remove itself, so the item must be in the list, since IndexOf gives
        /// -1 otherwise. Returns the position the item held, for example 1 for the second item.
        /// </summary>
        private int RemoveAvantageActivatedItem(AvantageActivatedItemViewModel avantageActivatedItemViewModel)
        {
            int itemIndex = AvantagesActivatedList.IndexOf(avantageActivatedItemViewModel);
            AvantagesActivatedList.RemoveAt(itemIndex);
            UpdateCounters();
            // Not awaited, so the removal and its index return at once and the hidden flag updates
            // afterwards.
            UpdateButtonsVisibility().FireAndForget();

            return itemIndex;
        }

        private async Task UpdateButtonsVisibility()
        {
            OnPropertyChanged(nameof(GotAvantages));
            // Read again from AvantagesManager on every list change, removals included, and not
            // taken from the loaded data.
            GotHiddenAvantage = await AvantagesManager.GotAvantageHiddenAsync();
        }

        private void ChangeSeeMoreVisibility(bool isVisible)
        {
            IsSeeMoreVisible = isVisible;
        }

        private void ShowMoreAvantage()
        {
            NavigationService.Push<AvantagesToActivateListViewModel>();
        }

        private void UpdateCounters()
        {
            AvantagesActivatedCount = AvantagesActivatedList.Count;
        }

        private void ShowHiddenAvantages()
        {
            NavigationService.Push<AvantagesHiddenListViewModel>(true);
        }
    }
}
