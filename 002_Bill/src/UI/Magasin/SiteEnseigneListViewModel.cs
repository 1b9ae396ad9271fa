/*
 * Fetches the store referential through the cache service and turns its partner sites into item
 * view models bound to Sites. Both load overrides call one loader, differing only in whether a
 * server fetch is forced. Each item carries a command that opens its site URL externally.
 */
using Bill.Core;
using Bill.Models.Magasin;
using Bill.Models.Referentials;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.Magasin
{
	public class SiteEnseigneListViewModel : PageViewModelCacheAware
	{
		public List<SitePartenaireItemViewModel> Sites
		{
			get { return _sites; }
			set { this.SetDataBoundProperty<List<SitePartenaireItemViewModel>>(ref _sites, value); }
		}
		private List<SitePartenaireItemViewModel> _sites = new List<SitePartenaireItemViewModel>();

		public SiteEnseigneListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.SitesAndApps, BatchProxyService.TrackView.None)
		{
		}

		public override Task<bool> LoadDataFromCache()
		{
			return LoadAsync(false);
		}

		public override Task<bool> LoadDataFromServer()
		{
			return LoadAsync(true);
		}

		private async Task<bool> LoadAsync(bool forceServerData = false)
		{
			ReferentialMagasin magasin = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<ReferentialMagasin>(ServiceDescriptor.MON_MAGASIN, ViewModelCancellationToken, forceServerData: forceServerData, useLocalResources: false);

			// A null result or a cancelled view model returns false and leaves the current Sites
			// list untouched.
			if (magasin == null || ViewModelCancellationToken.IsCancellationRequested)
				return false;

			// The flag is true for every item except the last; with three sites, indexes 0 and 1
			// get true and index 2 gets false.
			Sites = magasin.Sites.Select((item, i) => new SitePartenaireItemViewModel(item, new CommandAsync<SitePartenaireItemViewModel>(OpenURLAsync), (i < magasin.Sites.Count - 1))).ToList();

			return true;
		}

		private Task OpenURLAsync(SitePartenaireItemViewModel partenaire)
		{
			return DependencyService.Get<LinkService>().OpenWebExternalUrl(partenaire.UrlSite);
		}
	}
}
