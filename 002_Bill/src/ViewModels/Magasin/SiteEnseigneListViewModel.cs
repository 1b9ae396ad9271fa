/*
 * Lists the partner sites of the current store. The cache-aware base is built in
 * LoadFromCacheThenServer mode and calls both overrides, which share LoadAsync: the cache pass
 * reads without forcing, and the server pass forces an update. Each site becomes an item view
 * model that carries a command to open its URL externally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using Bill.Models.Magasin;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin
{
    public class SiteEnseigneListViewModel :  PageViewModelCacheAware
    {
        #region Properties

        private List<SitePartenaireItemViewModel> _sites = new List<SitePartenaireItemViewModel>();

        public List<SitePartenaireItemViewModel> Sites
        {
            get => _sites;
            set => SetDataBoundProperty(ref _sites, value);
        }

        #endregion


        public SiteEnseigneListViewModel()
            : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.SitesAndApps, Business.Services.BatchProxyService.TrackView.MonMagasin, true)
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

        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            var magasinCache = await DependencyService.Get<CRCCacheService>()
                                                       .GetOrFetchAsync<ReferentialMagasin>(ServiceDescriptor.MON_MAGASIN, ViewModelCancellationToken, forceUpdate: forceServerData);
            var magasin = magasinCache;
            if (magasin == null || ViewModelCancellationToken.IsCancellationRequested)
            {
                // Returning false on a null result or on cancellation leaves Sites unchanged.
                return false;
            }

            // The third argument is true for every item except the last. For example, three sites
            // give the flags true, true, false.
            Sites = magasin.Sites.Select((item, i) => new SitePartenaireItemViewModel(item, new CommandAsync<SitePartenaireItemViewModel>(OpenURLAsync), i < magasin.Sites.Count - 1)).ToList();
            return true;
        }

        private Task OpenURLAsync(SitePartenaireItemViewModel partenaire)
        {
            // Resolves LinkService on each tap and opens the item's UrlSite outside the app.
            return DependencyService.Get<LinkService>().OpenWebExternalUrl(partenaire.UrlSite);
        }
    }
}
