/*
 * Shows market offers as one flat list in which each offer's category header is followed by its
 * products, and selecting a product opens its detail page. Both the cache pass and the server pass
 * run LoadAsync, which calls GetOrFetchAsync with forceUpdate set only for the server pass and
 * ignores responses that have not changed. After the list is built, a category id passed as a
 * parameter is raised through OnItemSourceSet, and an empty list shows the no-offer message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Marche;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.ViewModels.Marche.Item;
using Xamarin.Forms;

namespace Bill.ViewModels.Marche.LaSelection
{
    public class MarcheSelectionViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// The value stored under this parameter key is converted to int and raised through
        /// OnItemSourceSet.
        /// </summary>
        internal const string MarcheCategorieIdKey = "idcategorie";

        private bool _marketDataPresent;
        private string _noDataMessage;
        private MarcheResponse _currentMarche;
        /// <summary>
        /// Typed as object because the list mixes category headers and product items.
        /// </summary>
        private List<object> _productList;
        private MarcheProductItemViewModel _selectedItem;

        public bool MarketDataPresent
        {
            get => _marketDataPresent;
            set => SetDataBoundProperty(ref _marketDataPresent, value);
        }

        public List<object> ProductList
        {
            get => _productList;
            set => SetDataBoundProperty(ref _productList, value);
        }

        public string NoDataMessage
        {
            get => _noDataMessage;
            set => SetDataBoundProperty(ref _noDataMessage, value);
        }

        public MarcheProductItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Selection works as a tap: it navigates and then resets to null. The reset passes
                // through this setter again, but the null check stops a second navigation, and
                // selecting the same product later still counts as a change.
                if (SetDataBoundProperty(ref _selectedItem, value) && value != null)
                {
                    GoToInformationPage(value);
                    SelectedItem = null;
                }
            }
        }

        public MarcheSelectionViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Market, BatchProxyService.TrackView.None, true)
        {
            // Stays false until a load produces a non-empty list.
            MarketDataPresent = false;
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync(false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        public event EventHandler<int> OnItemSourceSet;

        public async Task<bool> LoadAsync(bool forceServerData = false)
        {
            try
            {
                var response = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<MarcheResponse>(
                    ServiceDescriptor.LE_MARCHE,
                    ViewModelCancellationToken,
                    forceUpdate: forceServerData
                );

                // A null or unchanged response keeps the current list. On the first load
                // _currentMarche is null, so no comparison is made.
                if (response is null || (_currentMarche != null && _currentMarche.IsEqualWith(response)))
                {
                    return false;
                }

                _currentMarche = response;

                var productList = new List<object>();
                // Offer A with two products and offer B with none give [header A, A1, A2, header
                // B]. A null ProductList adds nothing after its header.
                foreach (var offre in response.OfferList)
                {
                    var item = new MarcheCategorieItemViewModel(offre);
                    productList.Add(item);
                    productList.AddRange(offre.ProductList?.Select(productItem => new MarcheProductItemViewModel(productItem, offre)) ?? Enumerable.Empty<MarcheProductItemViewModel>());
                }

                ProductList = productList;
                MarketDataPresent = ProductList != null && ProductList.Count > 0;

                var productParameter = Parameters.FirstOrDefault(parameter => parameter.Key == MarcheCategorieIdKey);
                if (productParameter != null)
                {
                    // A non-numeric value makes Convert.ToInt32 throw, and the exception is
                    // handled by the catch below.
                    OnItemSourceSet?.Invoke(this, Convert.ToInt32(productParameter.Value));
                }

                if (!MarketDataPresent)
                {
                    NoDataMessage = TextResources.Marche_Selection_PasOffre;
                }
            }
            catch
            {
                // After a failure, the flags are recomputed on the UI thread from whatever list is
                // already shown.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    MarketDataPresent = ProductList != null && ProductList.Count > 0;
                    if (!MarketDataPresent)
                    {
                        NoDataMessage = TextResources.Marche_Selection_PasOffre;
                    }
                });
            }

            // Success means the list has items, whether or not this call replaced it.
            return ProductList != null && ProductList.Count > 0;
        }

        private void GoToInformationPage(MarcheProductItemViewModel productItemViewModel)
        {
            var marcheDetailViewModel = new MarcheDetailViewModel();
            // The product Id is passed as a string under the detail page's id key, which the
            // detail page uses to select it in its carousel.
            marcheDetailViewModel.AddParameter(MarcheDetailViewModel.MarketProductIdKey, productItemViewModel.Id.ToString());
            NavigationService.Push(marcheDetailViewModel, updatePrevious: false);
        }
    }
}
