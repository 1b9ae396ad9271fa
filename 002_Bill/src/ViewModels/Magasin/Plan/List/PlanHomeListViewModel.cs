/*
 * Lists the store plan's categories and opens either a landmark list for the chosen category or
 * the plan itself. Loading takes the first floor of the first plan item, forcing a refresh when
 * online and relying on the cache otherwise. Selection is one-shot: each pick navigates and then
 * clears itself, and appearing clears it too.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Magasin.Plan;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin.Plan.List
{
    public class PlanHomeListViewModel : PageViewModelBase
    {
        public List<PlanCategoriesRepere> StoreCategories
        {
            get => _storeCategories;
            set => SetDataBoundProperty(ref _storeCategories, value);
        }

        public PlanCategoriesRepere SelectedCategorie
        {
            get => _selectedCategorie;
            set
            {
                // Setting null re-enters this setter but skips navigation, so the reset below does
                // not loop.
                if (SetDataBoundProperty(ref _selectedCategorie, value) && value != null)
                {
                    // The new list receives the category's own Reperes list, with the category
                    // label as its title.
                    NavigationService.Push(new PlanItemsListViewModel()
                    {
                        ItemsList = _selectedCategorie.Reperes,
                        Title = _selectedCategorie.CategoryLabel
                    }, false);

                    // Remove selection, or it will be kept and won't trigger it next time.
                    SelectedCategorie = null;

                }
            }
        }

        public Command GoToPlanCommand => new Command(GoToPlan);

        public PlanHomeListViewModel() : base(StatisticsInfo.Modules.Plans)
        {
        }

        public override Task OnAppearingAsync()
        {
            SelectedCategorie = null;
            return LoadAsync();
        }

        private async Task LoadAsync()
        {
            try
            {
                // Flags are set through the UI thread helper because this code runs in an async
                // flow.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                    IsLoaded = false;
                });

                // Read once, so the forced update matches the network state at request time.
                var isNetworkConnected = IsNetworkConnected;

                var planResponse = await Xamarin.Forms.DependencyService.Get<CRCCacheService>().GetOrFetchAsync<PlanResponse>(ServiceDescriptor.PLAN_MAGASIN, ViewModelCancellationToken, null,forceUpdate:isNetworkConnected);

                var floor = planResponse?.Items?.FirstOrDefault()?.Floors?.FirstOrDefault();

                if (floor == null)
                {
                    // No floor while online means an empty plan rather than a connection problem,
                    // so the no-data state is set only when offline.
                    NoConnectionNoData = !IsNetworkConnected;
                    return;
                }

                NoConnectionNoData = false;
                StoreCategories = floor.Categories;
            }
            finally
            {
                // Runs on every path, so a page with no floor still ends as loaded.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                    IsLoaded = true;
                });
            }
        }

        private void GoToPlan()
        {
            // A single plan model is created on first use and reused for this page's lifetime.
            if (_planViewModel == null)
            {
                _planViewModel = new PlanViewModel();
            }
            // Parameters are cleared before each push, so the plan opens with none set.
            _planViewModel.Parameters.Clear();
            SelectedCategorie = null;

            NavigationService.PushModal(_planViewModel, true);
        }

        private List<PlanCategoriesRepere> _storeCategories;
        private PlanCategoriesRepere _selectedCategorie;
        private PlanViewModel _planViewModel;
    }
}
