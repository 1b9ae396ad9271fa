/*
 * Loads a store plan's category list for a tab page and opens either a category's item list or a
 * modal plan view. On appearing, the selection is cleared and a plan response is fetched through
 * the cache service. The categories come from the first floor of the first item. Setting a
 * non-null selection pushes an item list page for that category, then resets the selection to
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Models.Magasin.Plan;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Magasin.Plan.List
{
    public class PlanHomeListViewModel : PageViewModelBase
    {
        #region Private Members
        private List<PlanCategoriesRepere> _storeCategories;
        private PlanCategoriesRepere _selectedCategorie;
        private PlanViewModel _planViewModel;
        #endregion

        #region Public properties

        public List<PlanCategoriesRepere> StoreCategories
        {
            get { return _storeCategories; }

            set { SetDataBoundProperty(ref _storeCategories, value); }
        }

        public PlanCategoriesRepere SelectedCategorie
        {
            get { return _selectedCategorie; }
            set
            {
                // Navigation happens only on a changed, non-null value, so the reset to null below
                // re-enters this setter without navigating again.
                if (SetDataBoundProperty(ref _selectedCategorie, value) && value != null)
                {
                    NavigationService.PushViewFromTabControl(new PlanItemsListViewModel() { ItemsList = _selectedCategorie.Reperes, Title = _selectedCategorie.CategoryLabel });
                    // Zeroes out the selection of the category otherwise you can not navigate to the same category once user have navigated back
                    SelectedCategorie = null;
                }
            }
        }

        public Command GoToPlanCommand => new Command(GoToPlan);
        #endregion
        public PlanHomeListViewModel(): base(StatisticsInfo.Modules.Plans, BatchProxyService.TrackView.None)
        {
        }

        #region Methods
        public override Task OnAppearingAsync()
        {
            SelectedCategorie = null;
            return LoadAsync();
        }

        private async Task LoadAsync()
        {
            try
            {
                // Loading flags are changed on the UI thread, here and in the finally block.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                    IsLoaded = false;
                });

                // The connection state is passed as the force-refresh flag, so a refresh is
                // requested only while connected.
                var forceRefresh = IsNetworkConnected;
                var response = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<PlanResponse>(Models.Services.ServiceDescriptor.PLAN_MAGASIN, ViewModelCancellationToken, forceRefresh);

                var floor = response?.Items?.FirstOrDefault()?.Floors?.FirstOrDefault();

                // With no floor, StoreCategories keeps its previous value, and the no-data flag is
                // raised only when offline; the finally block still resets the loading flags after
                // this return.
                if (floor == null)
                {
                    NoConnectionNoData = !IsNetworkConnected;
                    return;
                }

                NoConnectionNoData = false;
                StoreCategories = floor.Categories;
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                    IsLoaded = true;
                });
            }
        }

        private void GoToPlan()
        {
            // One PlanViewModel is created and then reused, so its Parameters are cleared before
            // each open to drop any left from an earlier visit.
            if (_planViewModel == null)
            {
                _planViewModel = new PlanViewModel();
            }
            _planViewModel.Parameters.Clear();
            SelectedCategorie = null;

            NavigationService.PushModal(_planViewModel, withNavigation:true, tracked: false);
        }
        #endregion
    }
}
