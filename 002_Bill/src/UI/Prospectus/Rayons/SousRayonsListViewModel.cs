/*
 * Shows the sub-sections of the section named by the "id" parameter. LoadAsync fetches all
 * sections through RayonsManager, picks the one whose Id matches, and publishes its name, header
 * image and sub-section list to bound properties. The cache and server load overrides both route
 * to LoadAsync, the server one forcing fresh data. Choosing a sub-section opens a product list
 * carrying both ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bill.Models;
using Bill.Models.List;
using Bill.Models.Prospectus.Rayons;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.Utils;
using Bill.Utils.Extensions;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Bill.UI.Prospectus.Rayons
{
	public class SousRayonsListViewModel : PageViewModelCacheAware
	{
		internal const string RayonIdKey = "id";
		private string _name;
		private List<ISousRayon> _sousUniversList;
		private string _urlHeaderImage;

		public List<ISousRayon> SousUniversList
		{
			get => _sousUniversList;
			set => SetDataBoundProperty(ref _sousUniversList, value);
		}

		public string Name
		{
			get => _name;
			set => SetDataBoundProperty(ref _name, value);
		}

		public string UrlHeaderImage
		{
			get => _urlHeaderImage;
			set => SetDataBoundProperty(ref _urlHeaderImage, value);
		}

		public Command<ISousRayon> ShowProduitsSousUniversCommand => new Command<ISousRayon>(ShowProduitsSousUnivers);

		public SousRayonsListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Promotions, TrackView.None)
		{
		}

		/// <summary>
		/// Returns true only when a new, non-empty list was published. It returns false when the
		/// parameter is missing, the section is not found, or the fetched list equals the current
		/// one, so unchanged data is not rebound.
		/// </summary>
		private async Task<bool> LoadAsync(bool forceServerData = false)
		{
			var universParameter = Parameters.FirstOrDefault(parameter => parameter.Key == RayonIdKey);
			if (universParameter == null)
			{
				return false;
			}

			try
			{

				// Ids are compared as strings because parameter values are strings; Id 12 matches
				// "12".
				var univers = (await RayonsManager.FetchRayonAsync(ViewModelCancellationToken, forceServerData))?.FirstOrDefault(u => u.Id.ToString() == universParameter.Value);
				if (univers != null)
				{
					Name = univers.Nom;
				}
				UrlHeaderImage = univers?.UrlHeaderImage;
				var sousUniversList = univers?.SousUnivers.ToList();

				// Tests the list already shown, before any replacement below.
				NoConnectionNoData = !IsNetworkConnected && (SousUniversList == null || !SousUniversList.Any());
				if (sousUniversList == null || (SousUniversList != null && SousUniversList.IsEqualWith(sousUniversList)))
				{
					return false;
				}
				SousUniversList = sousUniversList;
				return SousUniversList.Any();
			}
			catch
			{
				// On failure, reports whether previously loaded sub-sections are still available.
				return SousUniversList != null && SousUniversList.Any();
			}
		}
		

		private void ShowProduitsSousUnivers(ISousRayon sousUnivers)
		{
			if (sousUnivers != null)
			{
				var produitsListViewModel = new ProduitsListViewModel();
				// The first parameter's value is forwarded as the section id.
				produitsListViewModel.AddParameter("rayonid", Parameters.First().Value);
				produitsListViewModel.AddParameter("sousrayonid", sousUnivers.Id.ToString());
				NavigationService.PushViewFromTabControl(produitsListViewModel);
			}
		}

		public override Task<bool> LoadDataFromCache() => LoadAsync();

		public override Task<bool> LoadDataFromServer() => LoadAsync(true);
		

	}
}
