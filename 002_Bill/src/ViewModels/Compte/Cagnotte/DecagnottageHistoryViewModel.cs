/*
 * Shows a history of operations as groups sorted by start date. Under LoadFromCacheThenServer, the
 * base calls LoadDataFromCache and then LoadDataFromServer; both go through LoadAsync. The cache
 * path uses CRCCacheService.Get and the server path uses FetchAsync. The group list is rebuilt
 * only when a successful response differs from the last one applied, and the method returns true
 * only in that case.
 */
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.Compte.Cagnotte
{
    public class DecagnottageHistoryViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// The last response applied, used to compare each new response against.
        /// </summary>
        private DecagnottageHistoryResponse _decagnottageHistoryResponse;

        private List<DecagnottageHistoryGroupItemViewModel> _decagnottageHistoryGroupList;
        public List<DecagnottageHistoryGroupItemViewModel> DecagnottageHistoryGroupList
        {
            get => _decagnottageHistoryGroupList;
            set => SetDataBoundProperty(ref _decagnottageHistoryGroupList, value);
        }

        public DecagnottageHistoryViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Cagnotte)
        {
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(forceServerData: true);
        }

        public async Task<bool> LoadAsync(bool forceServerData = false)
        {
            var crcCacheService = DependencyService.Get<CRCCacheService>();
            DecagnottageHistoryResponse decagnottageHistoryResponse;
            if (!forceServerData)
            {
                decagnottageHistoryResponse = await crcCacheService.Get<DecagnottageHistoryResponse>(ServiceDescriptor.MON_COMPTE_DECAGNOTTAGE_INFORMATIONS, ViewModelCancellationToken, true);
            }
            else
            {
                decagnottageHistoryResponse = await crcCacheService.FetchAsync<DecagnottageHistoryResponse>(ServiceDescriptor.MON_COMPTE_DECAGNOTTAGE_INFORMATIONS, ViewModelCancellationToken);
            }
            // A failed response, or one equal to the last applied, changes nothing. So a server
            // result identical to the cached one leaves the list untouched.
            if (!decagnottageHistoryResponse.IsSuccessful || decagnottageHistoryResponse.IsEqualWith(_decagnottageHistoryResponse))
            {
                return false;
            }
            // Stored only after a successful, changed response, so it always matches what is
            // displayed.
            _decagnottageHistoryResponse = decagnottageHistoryResponse;
            List<DecagnottageHistoryGroupItemViewModel> decagnottageHistoryGroupList = new List<DecagnottageHistoryGroupItemViewModel>();
            foreach (DecagnottageHistoryOperationResponse operation in _decagnottageHistoryResponse.Operations)
            {
                // Each operation becomes one group carrying its start and end dates and its
                // movements.
                DecagnottageHistoryGroupItemViewModel decagnottageHistoryGroupItemViewModel = new DecagnottageHistoryGroupItemViewModel(operation.StartDate, operation.EndDate, operation.Movements);
                decagnottageHistoryGroupList.Add(decagnottageHistoryGroupItemViewModel);
            }
            // Groups are sorted by ascending start date. OrderBy is stable, so groups with equal
            // dates keep the server's order.
            DecagnottageHistoryGroupList = (from @group in decagnottageHistoryGroupList
                                            orderby @group.StartDate
                                            select @group).ToList();
            return true;
        }
    }
}
