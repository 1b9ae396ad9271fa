/*
 * Loads the Weko history list for display, first from the cache and then from the server, through
 * the base class's LoadFromCacheThenServer mode. Both loaders share LoadDataAsync, which keeps the
 * cached list in _oldweko and drops a server list equal to it, so the bound Results change only
 * when the data differs. Tapping an entry opens its detail view using the entry's id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Weko
{
    public class WekoResultViewModel : PageViewModelCacheAware{

        List<WekoHistory> _results;
        bool _hasNoResult;
        /// <summary>
        /// Holds the list last read from the cache; only the cache path sets it, and both paths
        /// compare against it.
        /// </summary>
        private List<WekoHistory> _oldweko;

        /// <summary>
        /// A new Command is built on each read of this property.
        /// </summary>
        public Command<WekoHistory> ShowResultDetailsCommand =>
            new Command<WekoHistory>(ShowResult);
        public bool HasNoResult
        {
            get => _hasNoResult;
            private set => SetDataBoundProperty(ref _hasNoResult, value);
        }
        public List<WekoHistory> Results
        {
            get => _results;
            set => SetDataBoundProperty(ref _results, value);
        }
        public WekoResultViewModel() : base(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.Weko,
            BatchProxyService.TrackView.None)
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

        private async Task<bool> LoadDataAsync(bool forceServerData = false)
        {
            var cacheService = DependencyService.Get<CRCCacheService>();
            List<WekoHistory> value;
            if (forceServerData)
            {
              value =  await cacheService.FetchAsync<List<WekoHistory>>(ServiceDescriptor.GET_WEKOHISTORY,
                    ViewModelCancellationToken);
              
                // A null server reply, or one equal to the cached list, returns false and leaves
                // Results and HasNoResult untouched.
                if (value == null || ( _oldweko != null && _oldweko.IsEqualWith(value)))
                {
                    return false;
                }
            
            }
            else
            {
                value = await cacheService.Get<List<WekoHistory>>(ServiceDescriptor.GET_WEKOHISTORY,
                    ViewModelCancellationToken);
              
                if (value == null || (_oldweko != null && _oldweko.IsEqualWith(value)))
                {
                    return false;
                }
                
                _oldweko = value;
            }

            Results = value;
            // An empty list sets HasNoResult to true.
            HasNoResult = !Results.Any();
            // The cache path has just set _oldweko to a non-null list, so reaching here yields
            // true on either path.
            return forceServerData || _oldweko != null;
        }

        private void ShowResult(WekoHistory value)
        {
            var page = new WekoResultDetailViewModel();
            // The detail view model receives the entry's Id as a string under the key "id" before
            // it is pushed.
            page.AddParameter("id",value.Id.ToString());
            NavigationService.PushViewFromTabControl(page);
        }

       
    }
}
