/*
 * Backs a page listing hidden benefits, loaded from the cache and then from the server like the
 * activated list, but rebuilt in full on every load with no comparison against the previous
 * result. Each item gets a setter for the page's busy state and a callback to call once it should
 * leave the list. GotAvantages is computed, so each change to the list is followed by an explicit
 * notification for it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core.Collections;
using Bill.Core.UI.MVVM;
using Bill.Models.Avantages;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Item;
using Xamarin.Forms;

namespace Bill.UI.Avantages
{
    public class AvantagesHiddenListViewModel : PageViewModelCacheAware
    {
        public ObservableRangeCollection<AvantagesHiddenItemViewModel> AvantagesHiddenList { get; set; }

        public bool GotAvantages => AvantagesHiddenList != null && AvantagesHiddenList.Any();
        
        public AvantagesHiddenListViewModel() : base(LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.Avantage, TrackView.None)
        {
            AvantagesHiddenList = new ObservableRangeCollection<AvantagesHiddenItemViewModel>();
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
        /// Returns false when the chosen source yields no AvantagesInfo; otherwise it returns
        /// whether any hidden benefit is displayed.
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
                if (avantagesInfo is null)
                    return false;
            }
            else
            {
                avantagesInfo = await crcCacheService.FetchAsync<AvantagesInfo>(ServiceDescriptor.LISTE_AVANTAGES,
                    ViewModelCancellationToken);
                if (avantagesInfo is null)
                    return false;
            }

            List<AvantagesHiddenItemViewModel> avantageList = new List<AvantagesHiddenItemViewModel>();

            var avantagesHidden = await AvantagesManager.GetAvantagesHiddenAsync(avantagesInfo);
            // Every item shares this page's IsLoading setter and the same removal callback.
            avantageList.AddRange(
                avantagesHidden.Select(avantageHidden =>
                    new AvantagesHiddenItemViewModel(avantageHidden,
                        isLoading => IsLoading = isLoading,
                        OnAvantageHiddenRemove)));

            AvantagesHiddenList.ReplaceRange(avantageList);
            // Raised by hand because GotAvantages has no backing field to notify on its own.
            OnPropertyChanged(nameof(GotAvantages));

            return GotAvantages;
        }

        /// <summary>
        /// Called by an item to take itself out of the list; GotAvantages is raised afterwards so
        /// that bindings see when the last item goes.
        /// </summary>
        private void OnAvantageHiddenRemove(AvantagesHiddenItemViewModel avantageItem)
        {
            AvantagesHiddenList.Remove(avantageItem);
            OnPropertyChanged(nameof(GotAvantages));
        }
    }
}
