/*
 * Shows market products in a carousel that opens at the product whose id was passed in, with
 * actions to add the current product to the memo list, open label details in a popup, and go to
 * the memo page. LoadAsync runs on first appearance only, and it forces a server refresh when the
 * FromHome parameter is present and the device is online. CarouselPosition indexes ProductList and
 * also selects the product that AddToMemoAsync adds. Moving the carousel clears AddedToMemo.
 * IsProductAvailable is static, so it can be called without an instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Marche;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.ViewModels.ListeMemo;
using Bill.ViewModels.Marche.Item;
using Xamarin.Forms;

namespace Bill.ViewModels.Marche
{
    public class MarcheDetailViewModel : PageViewModelBase
    {
        internal const string MarketProductIdKey = "id";
        /// <summary>
        /// Only the presence of this key is checked; its value is ignored.
        /// </summary>
        internal const string FromHomeKey = "FromHome";

        private bool _addedToMemo;
        private bool _showMemo;
        private int _carouselPosition;
        private ObservableCollection<MarcheProductItemViewModel> _productList;

        /// <summary>
        /// Like the other command properties, a new instance is built on every read.
        /// </summary>
        public CommandAsync<MarcheLabelItemViewModel> ShowLabelDetailCommand => new CommandAsync<MarcheLabelItemViewModel>(ShowDetailLabel);
        public Command GoToMemoCommand => new Command(GoToMemo);
        public CommandAsync AddProductToMemoCommand => new CommandAsync(AddToMemoAsync);

        public bool AddedToMemo
        {
            get => _addedToMemo;
            set => SetDataBoundProperty(ref _addedToMemo, value);
        }

        /// <summary>
        /// An open memo panel, which the back button closes before it leaves the page.
        /// </summary>
        public bool ShowMemo
        {
            get => _showMemo;
            set => SetDataBoundProperty(ref _showMemo, value);
        }

        public int CarouselPosition
        {
            get => _carouselPosition;
            set
            {
                if (SetDataBoundProperty(ref _carouselPosition, value))
                {
                    // Clears the added-to-memo confirmation when the carousel moves, so it only
                    // describes the product on screen. Setting the same index again does not clear
                    // it.
                    AddedToMemo = false;
                }
            }
        }

        public ObservableCollection<MarcheProductItemViewModel> ProductList
        {
            get => _productList;
            set => SetDataBoundProperty(ref _productList, value);
        }

        public MarcheDetailViewModel() : base(StatisticsInfo.Modules.Market, BatchProxyService.TrackView.None)
        {
        }

        /// <summary>
        /// Flattens the products of every offer and looks for a matching Id. Any exception, such as
        /// an offer or offer list that is null, makes the method return false.
        /// </summary>
        public static async Task<bool> IsProductAvailable(int productUniqueId, CancellationToken cancellationToken)
        {
            try
            {
                var marketResponse = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<MarcheResponse>(ServiceDescriptor.LE_MARCHE, cancellationToken, null, false, true);

                return marketResponse?.OfferList.SelectMany(offer => offer.ProductList).Select(product => product.Id).ToList().Any(productId => productId == productUniqueId) == true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override Task OnAppearingAsync()
        {
            // IsLoaded is set in LoadAsync's finally block even after a null response or an
            // exception, so a failed load is not retried on later appearances.
            if (IsLoaded)
            {
                return Task.CompletedTask;
            }

            return LoadAsync();
        }

        public async Task LoadAsync()
        {
            try
            {
                var forceUpdate = false;
                IsLoading = true;

                // Without network access the FromHome case falls back to the cache like any other
                // opening.
                if (Parameters.FirstOrDefault(parameter => parameter.Key == FromHomeKey) != null && IsNetworkConnected)
                {
                    forceUpdate = true;
                }
                
                var response = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<MarcheResponse>(ServiceDescriptor.LE_MARCHE, ViewModelCancellationToken, forceUpdate:forceUpdate);

                // The early return still runs the finally block, which marks the page as loaded.
                if (response is null)
                    return;

                var productResponseList = new ObservableCollection<MarcheProductItemViewModel>();

                // Offers with no product list are skipped. Products from all offers go into one
                // flat list, so the carousel moves across offers.
                foreach (var offer in response.OfferList.Where(offer => offer.ProductList != null))
                {
                    foreach (var produit in offer.ProductList)
                    {
                        productResponseList.Add(new MarcheProductItemViewModel(produit, offer));
                    }
                }

                ProductList = productResponseList;
                var productParameter = Parameters.FirstOrDefault(parameter => parameter.Key == MarketProductIdKey);
                
                if (productParameter != null)
                {
                    // Ids are compared as strings: Id 42 matches the parameter "42". When nothing
                    // matches, CarouselPosition is left unchanged.
                    var selectedProduct = ProductList.FirstOrDefault(product => product.Id.ToString() == productParameter.Value);
                    if (selectedProduct != null)
                    {
                        ThreadHelper.InvokeOnUIThread(() =>
                        {
                            // Set through the property, so AddedToMemo is also cleared when the
                            // index changes.
                            CarouselPosition = ProductList.IndexOf(selectedProduct);
                        }, true);

                    }
                }
            }
            finally
            {
                IsLoading = false;
                IsLoaded = true;
            }
        }

        private Task ShowDetailLabel(MarcheLabelItemViewModel label)
        {
            var marcheDetailLabelPopInViewModel = new MarcheDetailLabelPopInViewModel(label);

            return NavigationService.PushPopupAsync(marcheDetailLabelPopInViewModel);
        }

        /// <summary>
        /// Reads the backing field directly, so ProductList must be loaded and the position must be
        /// in range.
        /// </summary>
        private async Task AddToMemoAsync()
        {
            var product = ProductList[_carouselPosition];
            // The metadata carries this screen's label, the product Id as a string, its expiration
            // date and the current store name.
            var memoMetadata = new ExpMemoMetadata("Le marché", product.Id.ToString(), product.ExpirationDate, AppContext.Context.CurrentMagasin.Name);
            // The confirmation appears only when AddAsync returns true, and the price is converted
            // from decimal to double for the call.
            if (await ListeMemoManager.Shared.AddAsync(product.Title, null, product.Id, memoMetadata, decimal.ToDouble(product.Price)))
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    AddedToMemo = true;
                });
            }
        }

        private void GoToMemo()
        {
            // Opens the memo list with updatePrevious set to true.
            NavigationService.Push<ListeMemoViewModel>(updatePrevious: true);
        }
    }
}
