/*
 * Builds the page's list of hidden advantages, with the base constructed in cache-then-server
 * loading mode. Both load overrides share one method: it gets the advantages response from cache
 * or server, has AvantagesManager pick the hidden ones, and swaps them into the bound collection.
 * Each item gets callbacks to set the page's loading flag and to remove itself from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core.Collections;
using Bill.Models.Avantages;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Item;
using Xamarin.Forms;

namespace Bill.UI.Avantages.Hidden
{
    public class AvantagesHiddenListViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Computed property, so it raises no change itself; code that alters the list must raise
        /// it by hand.
        /// </summary>
        public bool HasAvantages => AvantagesHiddenList != null && AvantagesHiddenList.Any();

        public ObservableRangeCollection<AvantagesHiddenItemViewModel> AvantagesHiddenList { get; set; } = new ObservableRangeCollection<AvantagesHiddenItemViewModel>();

        public AvantagesHiddenListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Avantage, BatchProxyService.TrackView.None)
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

        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            var cacheService = DependencyService.Get<CRCCacheService>();

            AvantagesInfoResponse serviceResponse;
            if (!loadFromServer)
            {
                serviceResponse = await cacheService.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken, true);

                // A missing response returns false and leaves the current list as it was.
                if (serviceResponse == null)
                    return false;
            }
            else
            {
                serviceResponse = await cacheService.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken, null, false, false);

                if (serviceResponse == null)
                    return false;
            }

            var avantageList = new List<AvantagesHiddenItemViewModel>();

            var hiddenAvantages = await AvantagesManager.Current.GetAvantagesHiddenAsync(serviceResponse);

            avantageList.AddRange(hiddenAvantages.Select(avantageHidden => new AvantagesHiddenItemViewModel(avantageHidden, isLoading => IsLoading = isLoading, OnAvantageHiddenRemove)));
            // ReplaceRange swaps the whole contents, so the server load after a cache load does
            // not duplicate items.
            AvantagesHiddenList.ReplaceRange(avantageList);

            OnPropertyChanged(nameof(HasAvantages));

            // True only if at least one hidden advantage came back; a successful fetch with none
            // still returns false.
            return HasAvantages;
        }

        private void OnAvantageHiddenRemove(AvantagesHiddenItemViewModel avantageItem)
        {
            // Removes the item from this collection only.
            AvantagesHiddenList.Remove(avantageItem);

            OnPropertyChanged(nameof(HasAvantages));
        }
    }
}
