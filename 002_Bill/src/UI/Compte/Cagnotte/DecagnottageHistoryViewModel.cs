/*
 * Loads the decagnottage history, either from the cache or by fetching it, and turns each
 * operation into a group item view model. The list is sorted by start date and published through a
 * data-bound property. The base class is built with LoadFromCacheThenServer, and the two overrides
 * both call LoadAsync, passing forceServerData only on the server path. The last applied response
 * is kept in a field, so a server result equal to it returns false and the list is not rebuilt.
 */
using Bill.Models.Services;
using Bill.Models.Compte.Cagnotte;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using Bill.UI.Compte.Cagnotte;

namespace Bill.UI.Compte.Cagnotte
{
    public class DecagnottageHistoryViewModel : PageViewModelCacheAware
    {

        /// <summary>
        /// Response the current list was built from; the server path compares each new fetch
        /// against it.
        /// </summary>
        DecagnottageHistoryResponse _decagnottageHistoryResponse;
        List<DecagnottageHistoryGroupItemViewModel> _decagnottageHistoryGroupList;
        public List<DecagnottageHistoryGroupItemViewModel> DecagnottageHistoryGroupList
        {
            get => _decagnottageHistoryGroupList;
            set => SetDataBoundProperty(ref _decagnottageHistoryGroupList, value);
        }

        public DecagnottageHistoryViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.PaiementTel)
        {

        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        public async Task<bool> LoadAsync(bool forceServerData = false)
        {
            CRCCacheService cacheService = DependencyService.Get<CRCCacheService>(DependencyFetchTarget.GlobalInstance);

            DecagnottageHistoryResponse decagnottageHistoryResponse = null;
            if (!forceServerData)
            {
                // Cache path: a null result returns false and leaves the existing list untouched.
                decagnottageHistoryResponse = await cacheService.Get<DecagnottageHistoryResponse>(ServiceDescriptor.MON_COMPTE_DECAGNOTTAGE_INFORMATIONS, ViewModelCancellationToken);
                if (decagnottageHistoryResponse == null)
                {
                    return false;
                }
            }
            else
            {
                decagnottageHistoryResponse = await cacheService.FetchAsync<DecagnottageHistoryResponse>(ServiceDescriptor.MON_COMPTE_DECAGNOTTAGE_INFORMATIONS, ViewModelCancellationToken, null, false);
                // On the first load this field is still null, so any non-null fetch is accepted.
                // After that, a response that IsEqualWith reports as unchanged is skipped.
                if (decagnottageHistoryResponse == null || (_decagnottageHistoryResponse != null && _decagnottageHistoryResponse.IsEqualWith(decagnottageHistoryResponse)))
                {
                    return false;
                }
            }

            // Stored before the list is built, so the next server fetch is compared against the
            // data now on screen.
            _decagnottageHistoryResponse = decagnottageHistoryResponse;
            var decagnottageHistoryGroupList = new List<DecagnottageHistoryGroupItemViewModel>();
            foreach (var operationResponse in _decagnottageHistoryResponse.Operations)
            {
                DecagnottageHistoryGroupItemViewModel decagnottageHistoryGroupItemViewModel = new DecagnottageHistoryGroupItemViewModel(operationResponse.StartDate, operationResponse.EndDate, operationResponse.Movements);
                decagnottageHistoryGroupList.Add(decagnottageHistoryGroupItemViewModel);
            }

            // The complete list is sorted ascending by StartDate and assigned once through the
            // bound setter, rather than filled item by item.
            DecagnottageHistoryGroupList = decagnottageHistoryGroupList.OrderBy(group => group.StartDate).ToList();

            // True signals that a new response was applied to the list.
            return true;
        }
    }
}
