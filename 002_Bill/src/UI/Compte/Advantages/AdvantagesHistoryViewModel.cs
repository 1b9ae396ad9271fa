/*
 * Loads the advantages history for display, first from cache and then from the server, as the base
 * loading mode sets. Both load hooks go through LoadAsync, which fetches a list of operations and
 * keeps it as the last loaded data. It then turns each operation into one group and sorts the
 * groups by start date for the bound property.
 */
using Bill.Core;
using Bill.Models.Advantages;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Bill.UI.Compte.Advantages
{
    public class AdvantagesHistoryViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Holds the last list that LoadAsync accepted; the server path compares against it to skip
        /// rebuilding when nothing changed.
        /// </summary>
        private List<AdvantagesHistoryOperation> _advantagesHistory;
        private List<AdvantagesHistoryGroup> _advantagesHistoryGroupList;
        public List<AdvantagesHistoryGroup> AdvantagesHistoryGroupList { get { return _advantagesHistoryGroupList; } set { SetDataBoundProperty<List<AdvantagesHistoryGroup>>(ref _advantagesHistoryGroupList, value); } }

        public AdvantagesHistoryViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.PaiementTel) { }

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
            var cacheService = Xamarin.Forms.DependencyService.Get<CRCCacheService>();

            List<AdvantagesHistoryOperation> advantagesHistory;
            if (forceServerData)
            {
                advantagesHistory = await cacheService.FetchAsync<List<AdvantagesHistoryOperation>>(Models.Services.ServiceDescriptor.GET_AVANTAGES_HISTORY, ViewModelCancellationToken, false, false, false);
                // A false result leaves the displayed data untouched: either the server gave
                // nothing, or its list equals the one already loaded.
                if (advantagesHistory == null || (_advantagesHistory != null && _advantagesHistory.IsEqualWith(advantagesHistory)))
                    return false;
            }
            else
            {
                advantagesHistory = await cacheService.Get<List<AdvantagesHistoryOperation>>(Models.Services.ServiceDescriptor.GET_AVANTAGES_HISTORY, ViewModelCancellationToken, true);
                if (advantagesHistory == null)
                    return false;
            }
                
            _advantagesHistory = advantagesHistory;
            var newList = new List<AdvantagesHistoryGroup>();
            foreach (var historyOp in _advantagesHistory)
            {            
                 var newGroup = new AdvantagesHistoryGroup(historyOp.StartDate, historyOp.EndDate, historyOp.Movements);
                 newList.Add(newGroup);                
            }

            // Groups are sorted ascending by start date; OrderBy keeps the input order for equal
            // dates.
            AdvantagesHistoryGroupList = newList.OrderBy(group => group.StartDate).ToList();

            return true;
        }
    }
}
