/*
 * Loads partner groups and publishes only the partners typed "SITE" as Sites, and opens a chosen
 * site's URL outside the app. The cache load and the server load both run LoadAsync and differ
 * only in its flag. The loading mode passed to the base class names a cache-then-server order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Business.Models.Partenaire;
using Bill.Business.Models.Services;
using Bill.Services;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;

using Xamarin.Forms;

namespace Bill.UI.Liens
{
	public class LiensViewModel : PageViewModelCacheAware
	{
		#region Properties

		private List<Partenaire> _sites = new List<Partenaire>();
		public List<Partenaire>  Sites
		{
			get
			{
				return _sites;
			}
			set
			{
				SetDataBoundProperty(ref _sites, value);
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Each read of this property builds a new command instance around OpenURLAsync.
		/// </summary>
		public CommandAsync<Partenaire> OpenSiteAppCommand
			=> new CommandAsync<Partenaire>(OpenURLAsync);

		#endregion

		public LiensViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.SitesAndApps, BatchProxyService.TrackView.None)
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

		/// <summary>
		/// When forceServerData is true the list comes from FetchAsync, otherwise from the cache's
		/// Get; both yield the same CRC-wrapped list of partner groups.
		/// </summary>
		private async Task<bool> LoadAsync(bool forceServerData = false)
		{
			var cacheService = DependencyService.Get<CRCCacheService>();

			// Application links
			var applicationList = forceServerData
									  ? await cacheService.FetchAsync<GenericResponseWithCRC<List<ListePartenaires>>>(ServiceDescriptor.LISTE_PARTENAIRES, ViewModelCancellationToken, throwsOnServerException: false, silentMaintenanceMode: false)
									  : await cacheService.Get<GenericResponseWithCRC<List<ListePartenaires>>>(ServiceDescriptor.LISTE_PARTENAIRES, ViewModelCancellationToken, true);

			// A missing response or missing Data leaves Sites as it was and reports false.
			if(applicationList?.Data == null)
			{
				return false;
			}

			var sites = new List<Partenaire>();
			// Flattens every group's partners, keeping only those whose Type equals "SITE"
			// exactly; groups holding [SITE, APP] and [SITE] give two sites.
			sites.AddRange(applicationList.Data.SelectMany(appList => appList.Partenaires.Where(p => p.Type == "SITE")));
			Sites = sites;

			return true;
		}

		private static Task OpenURLAsync(Partenaire partenaire)
		{
			var linkService = DependencyService.Get<LinkService>();
			return linkService.OpenWebExternalUrl(partenaire.SiteURL);
		}
	}
}
