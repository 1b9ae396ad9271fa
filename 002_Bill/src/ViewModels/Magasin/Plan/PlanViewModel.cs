/*
 * Loads a store floor plan and exposes it for binding as a list of plan images, a zoom level and a
 * collection of positioned markers whose X and Y are fractions of the plan's portrait size.
 * LoadAsync reads the plan from the cache or the server and takes the first floor of the first
 * item. It sets the images, the portrait dimensions and the rotation flag, and may add a marker
 * named in the page parameters. It then calls UpdateSpecialLocationsAsync, which converts point
 * coordinates with those same shared dimensions and flag, so it must run after they are set. The
 * zoom commands step the level by whole units, and the reset command restores the default before
 * closing the modal.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Magasin.Plan;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Controls.Containers;
using Bill.Models.Magasin.Plan;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin.Plan
{
    public class PlanViewModel : PageViewModelCacheAware
    {
        #region Constant

        /// <summary>
        /// Marker sizes in layout units, reused below as negative translations so each marker's
        /// bottom centre sits on its plan point.
        /// </summary>
        private const double RepereMarkerHeight = 100;
        private const double RepereMarkerWidth = 210;

        private const double SpecialPointMarkerHeight = 30;
        private const double SpecialPointMarkerWidth = 30;

        /// <summary>
        /// The literal is a float widened to double, so the stored value is the nearest float to
        /// 0.7 rather than exactly 0.7.
        /// </summary>
        private const double DefaultZoomLevel = 0.7f;

        #endregion

        #region Fields

        private double _zoomLevel = DefaultZoomLevel;
        private PlanResponse _oldPlanData;
        private List<string> _imageSources;

        /// <summary>
        /// Keys read from the page Parameters in LoadAsync; the X and Y values must parse with
        /// float.Parse.
        /// </summary>
        internal const string RepereTitleKey = "repere";
        internal const string ReperePositionXKey = "reperePositionX";
        internal const string ReperePositionYKey = "reperePositionY";

        /// <summary>
        /// Portrait dimensions taken from the landscape ones with width and height swapped;
        /// _invertCoordinates is set when RotationCaisse equals "G".
        /// </summary>
        private float _planPortraitHeight;
        private float _planPortraitWidth;
        private bool _invertCoordinates;

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these properties builds a new Command instance.
        /// </summary>
        public Command IncreaseZoomLevelCommand => new Command(IncreaseZoomLevel);
        public Command DecreaseZoomLevelCommand => new Command(DecreaseZoomLevel);
        public Command ResetAndCloseCommand => new Command(ResetAndClose);

        #endregion

        #region Properties

        public double ZoomLevel
        {
            get => _zoomLevel;
            set => SetDataBoundProperty(ref _zoomLevel, value);
        }

        public List<string> ImageSources
        {
            get => _imageSources;
            set => SetDataBoundProperty(ref _imageSources, value);
        }

        public ObservableCollection<IPositionableItem> PlanItems { get; set; }

        #endregion

        public PlanViewModel() : base(LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.Plans,
            BatchProxyService.TrackView.None)
        {
            PlanItems = new ObservableCollection<IPositionableItem>();
        }

        #region CacheAware Handling

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(forceServerData: true);
        }

        #endregion

        #region Data Loading

        /// <summary>
        /// Returns false when the response is null, unsuccessful or has no first floor; otherwise
        /// it returns true after both marker kinds are refreshed.
        /// </summary>
        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            PlanResponse planData;
            if (forceServerData)
            {
                planData = await Xamarin.Forms.DependencyService.Get<CRCCacheService>()
                    .FetchAsync<PlanResponse>(ServiceDescriptor.PLAN_MAGASIN, ViewModelCancellationToken, null, false, false, false);
            }
            else
            {
                planData = await Xamarin.Forms.DependencyService.Get<CRCCacheService>()
                    .Get<PlanResponse>(ServiceDescriptor.PLAN_MAGASIN, ViewModelCancellationToken, true);
            }

            if (planData == null)
                return false;

            // Stops when the fetch failed, so a failed response never replaces the stored one.
            if (!planData.IsSuccessful)
                return false;

            _oldPlanData = planData;

            var carPark = planData?.Items.FirstOrDefault()?.Floors.FirstOrDefault();

            if (carPark == null)
                return false;

            // Order planImage by zoom to find which image use for minimum zoom level
            ImageSources = carPark.PlanImages
                .OrderByDescending(plan => plan.Zoom)
                .Select(planImage => planImage.VerticalImage)
                .ToList();


            // Landscape width becomes portrait height and landscape height becomes portrait width,
            // matching the X/Y swap applied to every marker below.
            _planPortraitHeight = carPark.Dimensions.LandscapeWidth;
            _planPortraitWidth = carPark.Dimensions.LandscapeHeight;

            _invertCoordinates = carPark.RotationCaisse == "G";
            ZoomLevel = DefaultZoomLevel;


            // Existing repere markers are removed first, so a cache load followed by a server load
            // does not leave two of them.
            foreach (var repereMarker in PlanItems.OfType<RepereMarker>().ToList())
                PlanItems.Remove(repereMarker);

            var repereParameter = Parameters.FirstOrDefault(parameter => parameter.Key == RepereTitleKey);

            if (repereParameter != null)
            {
                var repereXParameter = Parameters.FirstOrDefault(parameter => parameter.Key == ReperePositionXKey);
                var repereYParameter = Parameters.FirstOrDefault(parameter => parameter.Key == ReperePositionYKey);

                // Titles are compared after ToLowerInvariant, so the match ignores case.
                var foundRepere = carPark.Categories.SelectMany(c => c.Reperes)
                    .FirstOrDefault(repere => repere.Title.ToLowerInvariant() == repereParameter.Value.ToLowerInvariant());

                if (foundRepere != null)
                {
                    var reperePositionX = float.Parse(repereYParameter.Value); //We invert X and Y (because we get coordinates from Landsacape system)
                    var reperePositionY = float.Parse(repereXParameter.Value);

                    // Example: portrait width 500, height 1000, Y parameter 100 and X parameter
                    // 300 give x = 1 - 100/500 = 0.8 and y = 300/1000 = 0.3; with inversion they
                    // become 0.2 and 0.7.
                    var x = 1 - (reperePositionX / _planPortraitWidth);
                    var y = reperePositionY / _planPortraitHeight;

                    if (_invertCoordinates)
                    {
                        x = 1 - x;
                        y = 1 - y;
                    }

                    // TranslationX is -105 and TranslationY is (-2 * 100) / 2 = -100, so the 210
                    // by 100 marker is centred horizontally above its point.
                    var repereMarker = new RepereMarker
                    {
                        X = x,
                        Y = y,
                        TranslationX = -RepereMarkerWidth / 2f,
                        TranslationY = (-2f * RepereMarkerHeight) / 2f,
                        Width = RepereMarkerWidth,
                        Height = RepereMarkerHeight,
                        Image = foundRepere.Image,
                        Title = foundRepere.Title
                    };

                    // The add goes through ThreadHelper.InvokeOnUIThread, so the bound collection
                    // changes on the UI thread.
                    ThreadHelper.InvokeOnUIThread(() => { PlanItems.Add(repereMarker); });
                }
            }



            // Passes forceServerData on as forceUpdate, so a server load also refreshes the
            // special points.
            await UpdateSpecialLocationsAsync(forceServerData);

            return true;
        }

        /// <summary>
        /// Removes all special point markers and then rebuilds them from the response. Grouping by
        /// Categorie and flattening again only reorders the points, grouping them by category in
        /// order of first appearance. A null response gives a null list, so no markers are added.
        /// </summary>
        private async Task UpdateSpecialLocationsAsync(bool forceServerData)
        {
            //Remove all sopecial Location
            foreach (var specialLocationMarker in PlanItems.OfType<SpecialPointMarker>().ToList())
                PlanItems.Remove(specialLocationMarker);

            PlanSpecialPointsResponse specialPointsResponse = await Xamarin.Forms.DependencyService.Get<CRCCacheService>()
                .GetOrFetchAsync<PlanSpecialPointsResponse>(ServiceDescriptor.PLAN_MAGASIN_CENTRES_INTERETS, this.ViewModelCancellationToken, forceUpdate:forceServerData);
           
            List<SpecialPointsCategory> specialPointsCategory = specialPointsResponse
                ?.Items
                .GroupBy(specialPoint => specialPoint.Categorie)
                .Select(pointGroup =>
                        new SpecialPointsCategory
                        {
                            Items = pointGroup.ToList()
                        })
                .ToList();


            if (specialPointsCategory != null && specialPointsCategory.Any())
            {
                var specialPoints = specialPointsCategory.SelectMany(category => category.Items).ToList();
                
                foreach (var specialPoint in specialPoints)
                {
                    // Uses the same landscape-to-portrait conversion as the repere marker, with
                    // LandscapeY giving the horizontal fraction and LandscapeX the vertical one.
                    float positionY = specialPoint.PlanSpecialPointInfos.Position.LandscapeY;
                    float positionX = specialPoint.PlanSpecialPointInfos.Position.LandscapeX;

                    var x = 1 - (positionY / _planPortraitWidth);
                    var y = positionX / _planPortraitHeight;

                    if (_invertCoordinates)
                    {
                        x = 1 - x;
                        y = 1 - y;
                    }

                    var specialLocationMarker = new SpecialPointMarker()
                    {
                        X = x,
                        Y = y,
                        TranslationX = -SpecialPointMarkerWidth / 2,
                        TranslationY = -SpecialPointMarkerWidth,
                        Width = SpecialPointMarkerWidth,
                        Height = SpecialPointMarkerHeight,
                        Image = specialPoint.PlanSpecialPointInfos.Image
                    };

                    // Each marker is inserted at index 0, so the special points end up ahead of
                    // any repere marker in the collection and in reverse of their loop order.
                    PlanItems.Insert(0, specialLocationMarker);

                }
                
            }
        }

        #endregion

        #region Commands Handling

        private void IncreaseZoomLevel()
        {
            // The cast truncates before stepping, so the default 0.7 becomes 0 and then 1, and 2.0
            // becomes 3.
            ZoomLevel = (int) ZoomLevel + 1;
        }

        private void DecreaseZoomLevel()
        {
            // Truncates the same way, so 2.0 becomes 1.
            ZoomLevel = (int) ZoomLevel - 1;
        }


        /// <summary>
        /// The zoom is reset before the modal is popped, so the level is back at the default if
        /// this view model is shown again.
        /// </summary>
        private void ResetAndClose()
        {
            ZoomLevel = DefaultZoomLevel;

            NavigationService.PopModal();
        }

        #endregion
    }
}
