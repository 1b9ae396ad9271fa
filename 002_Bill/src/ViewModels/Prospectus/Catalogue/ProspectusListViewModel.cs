/*
 * Shows the prospectus catalogue as a grid of paired cells, with an optional banner. The loading
 * mode given to the base class drives a cache pass and a server pass, and both passes run
 * LoadDataAsync. That method builds one item view model per prospectus, pads the list to an even
 * count and flags the two bottom corner cells. Only the server pass refreshes the banner. Tapping
 * an item opens either a web page or the in-app reader, which receives string parameters. Tapping
 * the banner opens its URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Banners;
using Bill.Business.Models.Prospectus.Catalogue;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.ViewModels.Home;
using Bill.ViewModels.WebContent;
using Xamarin.Forms;

namespace Bill.ViewModels.Prospectus.Catalogue
{
    /// <summary>
    /// Viewmodel handling prospectus's list
    /// </summary>
    public class ProspectusListViewModel : PageViewModelCacheAware
    {
        #region Constants

        internal const string RootLink = "prospectus";

        #endregion

        #region Private Attributes

        /// <summary>
        /// Last response applied to the list. A server response equal to it is skipped, so the grid
        /// is not rebuilt with identical content.
        /// </summary>
        private ProspectusListItemResponse _previousProspectusResponse;
        private BannerItemViewModel _banner;
        private bool _hasBanner;
        private bool _hasProspectus;
        /// <summary>
        /// Backs HasOnlyBanner despite its name. It is true only when a banner exists and the list
        /// is empty.
        /// </summary>
        private bool _hasProspectusOrBanner;

        #endregion

        #region Public Properties

        /// <summary>
        /// Does the Prospectus's list is abble to go back to Home Page
        /// </summary>
        public bool IsBackVisible => NavigationService.CanGoBack;
        
        /// <summary>
        /// The parasol banner
        /// </summary>
        public BannerItemViewModel Banner
        {
            get => _banner;
            private set
            {
                // HasBanner is derived here, so it changes only when Banner itself actually
                // changes.
                if (SetDataBoundProperty(ref _banner, value)) {
                    HasBanner = _banner != null;
                }
            }
        }
        
        /// <summary>
        /// Has a banner data
        /// </summary>
        public bool HasBanner
        {
            get => _hasBanner;
            set => SetDataBoundProperty(ref _hasBanner, value);
        }
        
        /// <summary>
        /// Has prospectuses data
        /// </summary>
        public bool HasProspectus
        {
            get => _hasProspectus;
            set => SetDataBoundProperty(ref _hasProspectus, value);
        }
        
        /// <summary>
        /// Has a banner data but no prospectus, when others data loaded
        /// </summary>
        public bool HasOnlyBanner
        {
            get => _hasProspectusOrBanner;
            set => SetDataBoundProperty(ref _hasProspectusOrBanner, value);
        }
        
        /// <summary>
        /// Handle the CTA command of the parasol banner
        /// </summary>
        public CommandAsync BannerTappedCommand => new CommandAsync(BannerTappedAsync);
        
        /// <summary>
        /// Prospectus's list collection
        /// </summary>
        public ObservableRangeCollection<ProspectusItemViewModel> Prospectus { get; } = new ObservableRangeCollection<ProspectusItemViewModel>();

        #endregion

        #region Constructor

        public ProspectusListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Prospectus, TrackView.None)
        {
        }

        #endregion

        #region Override methods

        public override void OnAppearing()
        {
            base.OnAppearing();
            
            // IsBackVisible has no backing field and is read from the navigation stack. The
            // notification is raised on each appearance so the binding re-reads it.
            OnPropertyChanged(nameof(IsBackVisible));
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the prospectus's list (with its banner).
        /// </summary>
        /// <param name="loadFromServer">
        /// If the data shoud be load from cache or from the service
        /// </param>
        /// <returns>
        /// Returns `true` if data has been loaded correctly
        /// Otherwise returns `false`
        /// </returns>
        private async Task<bool> LoadDataAsync(bool loadFromServer = false)
        {
            try
            {
                CRCCacheService cache = DependencyService.Get<CRCCacheService>();

                if (loadFromServer)
                {
                    // The banner is fetched only on the server pass. A cache pass leaves Banner
                    // and HasBanner as they were.
                    await LoadBannerAsync();
                }
                
                ProspectusListItemResponse response;
                if (!loadFromServer)
                {
                    response = await cache.Get<ProspectusListItemResponse>(ServiceDescriptor.LISTE_PROSPECTUS,
                        ViewModelCancellationToken);

                    // When the cache has no usable list, the collection is emptied and false is
                    // returned. The finally block still runs and sets HasProspectus to false.
                    if (!response.IsSuccessful)
                    {
                        Prospectus.Clear();
                        return false;
                    }
                }
                else
                {
                    response = await cache.FetchAsync<ProspectusListItemResponse>(ServiceDescriptor.LISTE_PROSPECTUS,
                        ViewModelCancellationToken);
                    // A failed server call keeps whatever the cache pass displayed. A response
                    // equal to the last applied one also returns false without touching the
                    // collection.
                    if (!response.IsSuccessful || response.IsEqualWith(_previousProspectusResponse))
                    {
                        return false;
                    }
                }
                
                // Stored before the list is built, so the next server pass compares against this
                // response.
                _previousProspectusResponse = response;
                
                List<ProspectusItemViewModel> prospectusList = response.ProspectusList.Select(item =>
                    new ProspectusItemViewModel(item, new Command<ProspectusItemViewModel>(ProspectusTapped))).ToList();

                // An odd count is padded with an empty item so the last pair of cells is complete.
                // For example, 5 prospectuses become 6 items, and the 6th is blank.
                if (prospectusList.Count % 2 != 0)
                {
                    prospectusList.Add(new ProspectusItemViewModel());
                }

                // After padding the count is even, so this runs for any non-empty list. With 6
                // items, index 4 is marked bottom-left and index 5 bottom-right. With 0 items
                // nothing is marked.
                if (prospectusList.Count >= 2)
                {
                    prospectusList[prospectusList.Count - 2].IsBottomLeft = true;
                    prospectusList.Last().IsBottomRight = true;
                }

                // ReplaceRange swaps the whole content of the bound collection in one operation.
                Prospectus.ReplaceRange(prospectusList);
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so both flags
                // always match the collection. HasOnlyBanner reads HasBanner, which
                // LoadBannerAsync has already updated on the server pass.
                HasProspectus = Prospectus.Any();
                HasOnlyBanner = !HasProspectus && HasBanner;
            }

            return true;
        }
        
        /// <summary>
        /// Loads the prospectus's list parasol banner
        /// </summary>
        private async Task LoadBannerAsync()
        {
            CRCCacheService cache = DependencyService.Get<CRCCacheService>();
            // The payload asks for the banners of the catalogue page.
            BannerListResponse bannersResponse = await cache.FetchAsync<BannerListResponse>(ServiceDescriptor.BANNERS,
                ViewModelCancellationToken,
                new BannerPayload(BannerPayload.BannerPage.Catalogue));

            // On failure the previous Banner is kept.
            if (!bannersResponse.IsSuccessful)
            {
                return;
            }

            // Only the first banner is used. A null or empty list sets Banner to null, which turns
            // HasBanner false.
            BannerResponse? bannerResponse = bannersResponse.Banners?.FirstOrDefault();

            Banner = bannerResponse != null ? new BannerItemViewModel(bannerResponse) : null;
        }

        /// <summary>
        /// Handle prospectus's item tap command
        /// </summary>
        /// <param name="prospectusItem">
        /// The prospectus item tapped
        /// </param>
        private void ProspectusTapped(ProspectusItemViewModel prospectusItem)
        {
            // Online prospectuses open their URL in the web content page. All others open the
            // in-app reader.
            if (prospectusItem.IsOnlineProspectus)
            {
                NavigationService.Push(new WebContentViewModel(prospectusItem.UrlPropectus, prospectusItem.Titre,
                    StatisticsInfo.Modules.Prospectus));
            }
            else
            {
                ProspectusReaderViewModel viewModel = new ProspectusReaderViewModel();
                // Values travel as strings. The reader parses id and vitesse back with long.Parse
                // and int.Parse. It shows titre and validite when its cache has no details, and
                // sends the universal id with its statistics.
                viewModel.AddParameter(ProspectusReaderViewModel.ProspectusIdKey, prospectusItem.Id.ToString());
                viewModel.AddParameter(ProspectusReaderViewModel.ProspectusUniversalIdKey, prospectusItem.UniversalId);
                viewModel.AddParameter(ProspectusReaderViewModel.ProspectusVitesseKey,
                    prospectusItem.Vitesse.ToString());
                viewModel.AddParameter(ProspectusReaderViewModel.ProspectusTitreKey, prospectusItem.Titre);
                viewModel.AddParameter(ProspectusReaderViewModel.ProspectusValiditeKey, prospectusItem.Validite);

                NavigationService.Push(viewModel);
            }
        }

        /// <summary>
        /// Handle banner tap command
        /// </summary>
        private Task BannerTappedAsync()
        {
            try
            {
                // Only an exception thrown before the task is returned reaches the catch below. It
                // is logged and a completed task is returned. A fault inside the returned task is
                // not caught here.
                return NavigationService.OpenWebUrlAsync(Banner.Url, Banner.Libelle,
                    Banner.OpenInWebview);
            }
            catch (Exception e)
            {
                Logger.WriteLog($"{nameof(ProspectusListViewModel)} - BannerTapped launch uri: {e.Message}");
            }

            return Task.CompletedTask;
        }
        
        #endregion
    }
}
