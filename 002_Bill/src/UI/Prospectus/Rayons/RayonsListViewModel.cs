/*
 * Lists rayons for a page view model, loading from cache and then from the server, and opens a
 * sub-list page when one is selected. LoadDataFromCache and LoadDataFromServer both route to
 * LoadAsync. LoadAsync fetches the rayons and the vente distance configuration, and keeps the
 * cache result in _oldRayons. On the server pass it leaves the list alone when the data equals
 * that snapshot.
 */
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Models.Prospectus;
using Bill.Models.Prospectus.Rayons;
using Bill.Models.Services;
using Bill.Services;
using Bill.UI.Home.Tabs;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.UI.Prospectus.Rayons
{
    public class RayonsListViewModel : PageViewModelCacheAware
    {

        #region Private Fields

        private string _urlVenteDistance;
        #endregion

        public RayonsListViewModel() : base(LoadingMode.LoadFromCacheThenServer, Services.Statistics.StatisticsInfo.Modules.Promotions, BatchProxyService.TrackView.Prospectus)
        {
        }

        #region DataBinding

        public ObservableRangeCollection<RayonsManager.InnerRayon> RayonsList { get; set; } = new ObservableRangeCollection<RayonsManager.InnerRayon>();

        /// <summary>
        /// True only after a load has set IsLoaded and left the list empty while connected; an
        /// empty list while offline is reported through NoConnectionNoData instead.
        /// </summary>
        public bool NoData => IsLoaded && !RayonsList.Any() && IsNetworkConnected;

        public IRayon SelectedRayon
        {
            get => _selectedRayon;
            set
            {
                // SetDataBoundProperty returns false when the value is unchanged, so picking the
                // same item twice navigates once; OnAppearing resets to null so it can navigate
                // again.
                if (!SetDataBoundProperty(ref _selectedRayon, value)) return;
                if (value != null)
                {
                    ShowRayon(value);
                }
            }
        }

        private IRayon _selectedRayon;

        public bool VenteDistanceActivated
        {
            get => _venteDistanceActivated;
            set => SetDataBoundProperty(ref _venteDistanceActivated, value);
        }

        private bool _venteDistanceActivated;


        /// <summary>
        /// Each read of this property builds a new CommandAsync.
        /// </summary>
        public CommandAsync GoToVenteDistanceCommand => new CommandAsync(GoToVenteDistanceAsync);

        #endregion


        #region Protected Methods

        public override void OnAppearing()
        {
            base.OnAppearing();

            SelectedRayon = null;
        }

        private async Task<bool> LoadAsync(bool forceServerData = false)
        {

            var serverData = await RayonsManager.FetchRayonAsync(ViewModelCancellationToken, forceServerData);

            var vdConfig = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<VenteDistanceConfiguration>(ServiceDescriptor.VENTE_DISTANCE_CONFIGURATION, ViewModelCancellationToken, forceServerData);

            if (vdConfig != null)
            {
                VenteDistanceActivated = vdConfig.IsActive;
                _urlVenteDistance = vdConfig.VenteDistanceGenericUrl;
            }

            // The cache pass records its result as the baseline; the server pass returns false
            // when it gets null or data equal to that baseline, so unchanged server data keeps the
            // cache-loaded list.
            if (!forceServerData)
            {
                if (serverData == null) return false;
                _oldRayons = serverData;
            }
            else if (serverData == null || (_oldRayons != null && _oldRayons.IsEqualWith(serverData)))
            {
                return false;
            }
            // OfType drops any IRayon that is not an InnerRayon.
            RayonsList.ReplaceRange(serverData.OfType<RayonsManager.InnerRayon>());

            IsLoaded = true;
            // NoData is computed, so its change must be raised explicitly.
            OnPropertyChanged(nameof(NoData));
            NoConnectionNoData = RayonsList.Count == 0 && !IsNetworkConnected;

            // Returns false for an empty result even though the list was replaced.
            return RayonsList.Any();
        }

        private IRayon[] _oldRayons;

        private void ShowRayon(IRayon rayon)
        {
            var page = new SousRayonsListViewModel();
            page.AddParameter("id", rayon.Id.ToString());
            NavigationService.PushViewFromTabControl(page);
        }
        #endregion

        #region PageViewModelCacheAware

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        #endregion

        #region Private_method

        private Task GoToVenteDistanceAsync()
        {
            // Uses the URL stored by the last LoadAsync that received a configuration.
            return DependencyService.Get<LinkService>().OpenWebExternalUrl(_urlVenteDistance);
        }

        #endregion

    }
}
