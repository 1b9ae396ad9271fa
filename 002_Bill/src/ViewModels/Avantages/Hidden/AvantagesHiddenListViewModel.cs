/*
 * Lists the currently hidden benefits, built from the same benefits response the home screen uses,
 * read from cache and then from the server through the base class. Each row gets two callbacks:
 * one drives this page's IsLoading, and one removes the row once it has been shown again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using Bill.ViewModels.Avantages.Item;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages.Hidden
{
    public class AvantagesHiddenListViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Computed from the collection, so every change to the list must be followed by a change
        /// notification for this property, as both LoadDataAsync and OnAvantageHiddenRemove do.
        /// </summary>
        public bool HasAvantages => AvantagesHiddenList != null && AvantagesHiddenList.Any();

        public ObservableRangeCollection<AvantagesHiddenItemViewModel> AvantagesHiddenList { get; set; } = new ObservableRangeCollection<AvantagesHiddenItemViewModel>();

        public AvantagesHiddenListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.AvantagesHidden, BatchProxyService.TrackView.LISTE_AVANTAGES_NON_ACTIVES, true)
        {
        }

        #region ViewModel life cycle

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
            var crcService = DependencyService.Get<CRCCacheService>();
            var response = loadFromServer
                               ? await crcService.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken)
                               : await crcService.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);

            // A failed response leaves the current list in place. A successful one replaces it
            // entirely, and the result is false when the hidden list comes back empty.
            if (response.IsSuccessful)
            {
                var avantageList = new List<AvantagesHiddenItemViewModel>();
                var avantagesHiddenList = await AvantagesManager.Current.GetAvantagesHiddenAsync(response);

                avantageList.AddRange(avantagesHiddenList.Select(avantageHidden => new AvantagesHiddenItemViewModel(avantageHidden, isLoading => IsLoading = isLoading, OnAvantageHiddenRemove)));

                AvantagesHiddenList.ReplaceRange(avantageList);

                OnPropertyChanged(nameof(HasAvantages));

                return HasAvantages;
            }

            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called by a row after it has finished showing itself again; the row is removed by
        /// reference.
        /// </summary>
        private void OnAvantageHiddenRemove(AvantagesHiddenItemViewModel avantageItem)
        {
            AvantagesHiddenList.Remove(avantageItem);

            OnPropertyChanged(nameof(HasAvantages));
        }

        #endregion
    }
}
