/*
 * Shows the products of one sub-department chosen by two navigation parameters, loading first from
 * cache and then from the server as set by the base constructor's loading mode. Both loads run
 * LoadAsync, which finds the department and sub-department in the fetched list by comparing ids as
 * strings, fills Name and Count, fetches the sub-department's products and replaces the bound
 * collection only when its contents differ. Tapping a product opens a product-info page with
 * origin parameters, and a second command adds the product to the memo list and flags it as added.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Models.InfoProduit;
using Bill.Models.Liste;
using Bill.Models.Prospectus.Rayons;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.UI.Prospectus.Rayons
{
    public class ProduitsListViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Parameter keys read by LoadAsync; if either is missing, loading returns false.
        /// </summary>
        internal const string ProduitsUniversIdKey = "rayonid";
        internal const string ProduitsSousUniversIdKey = "sousrayonid";

        private string _name;
        private string _count;
        private bool _noData;

        public ProduitsListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Promotions, BatchProxyService.TrackView.None)
        {
        }

        public string Name
        {
            get => _name;
            set => this.SetDataBoundProperty(ref _name, value);
        }

        public string Count
        {
            get => _count;
            set => this.SetDataBoundProperty(ref _count, value);
        }

        public bool NoData
        {
            get => _noData;
            set => SetDataBoundProperty(ref _noData, value);
        }

        public ObservableRangeCollection<IProduit> Products { get; set; } = new ObservableRangeCollection<IProduit>();

        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public Command<IProduit> GoToProduitCommand => new Command<IProduit>(GoToProduit);

        private void GoToProduit(IProduit product)
        {
            // A null product is ignored, so no page is pushed.
            if (product is null)
            {
                return;
            }

            var infoProduitVM = new InfoProduit.InfoProduitViewModel
            {
                HasBackButton = true,
                HasScanButton = false
            };

            infoProduitVM.AddParameter("ecranorigine", InfoProduitTagOrigin.Promotions.ToString());
            infoProduitVM.AddParameter("promotionproduitid", $"{product.Id}");

            NavigationService.PushViewFromTabControl(infoProduitVM);
        }

        public CommandAsync<IProduit> AddProduitToMemoCommand => new CommandAsync<IProduit>(AddToMemoAsync);
        private async Task AddToMemoAsync(IProduit produit)
        {
            // The memo entry records the catalogue source, product id, catalogue expiry and
            // current store name, and the decimal price is converted to double for the memo call.
            var expMemoMetadata = new ExpMemoMetadata("Catalogue", produit.Id, produit.CatalogExpirationDate,
                App.AppContext.CurrentMagasin.Name);
            await ListeMemoManager.Shared.AddAsync(produit.Designation, null, produit.Id, expMemoMetadata,
                Decimal.ToDouble(produit.Price));

            // Set only after the add completes, so an exception from AddAsync leaves the flag
            // unchanged.
            produit.AddedToMemo = true;
        }

        public override Task<bool> LoadDataFromCache()
        {
            // The cache load passes forceServerData as false, so the finally block leaves NoData
            // untouched.
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            try
            {
                var universIdParameter = Parameters.FirstOrDefault(parameter => parameter.Key == ProduitsUniversIdKey);
                var sousUniversIdParameter = Parameters.FirstOrDefault(parameter =>
                    parameter.Key == ProduitsSousUniversIdKey);

                // Returns before any fetch, though the finally block still runs.
                if (universIdParameter is null || sousUniversIdParameter is null)
                {
                    return false;
                }

                var rayons = await RayonsManager.FetchRayonAsync(ViewModelCancellationToken, forceServerData);
                // Ids are matched as strings against the parameter value, so id 12 matches "12"
                // but not "012".
                var selectedRayon = rayons?.FirstOrDefault(u => u.Id.ToString() == universIdParameter.Value);
                var sousRayons = selectedRayon?.SousUnivers;
                var selectedSousUnivers =
                    sousRayons?.FirstOrDefault(sousUniver => sousUniver.Id.ToString() == sousUniversIdParameter.Value);

                // A null at any step (no departments, no matching department, no sub-departments
                // or no match) ends here with false.
                if (selectedSousUnivers is null)
                {
                    return false;
                }

                Name = selectedSousUnivers.Nom;
                Count = selectedSousUnivers.NbProduits;

                await selectedSousUnivers.FetchSousUniversAsync(ViewModelCancellationToken, forceServerData);

                // Skipping ReplaceRange when both lists are equal avoids resetting the bound list
                // when the server returns what the cache already showed.
                if (selectedSousUnivers.Produits != null && !Products.ToList().IsEqualWith(selectedSousUnivers.Produits.ToList()))
                {
                    Products.ReplaceRange(selectedSousUnivers.Produits);
                }

                return Products.Any();
            }
            finally
            {
                if (forceServerData)
                {
                    // NoData is true only for an empty list while connected, so an empty list
                    // shown offline does not count as no data.
                    NoData = !Products.Any() && IsNetworkConnected;
                }
            }
        }
    }
}
