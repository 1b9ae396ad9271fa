/*
 * Loads the service categories for the concept held in the shared PriseRendezVousViewModelData and
 * shows them as item view models. Choosing one stores its id and title in that shared data and
 * opens the services page, which reads them back. Each appearance refetches through
 * CRCCacheService and replaces the whole list in one range call. A failed response goes to the
 * shared page-load error handler unless the load was cancelled.
 */
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.PriseRendezVous.PrestationsCategories;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Core.Collections;
using Bill.Utils.Helpers;
using Bill.ViewModels.PriseRendezVous.Prestations;
using Xamarin.Forms;
using static Bill.Business.Services.BatchProxyService;

namespace Bill.ViewModels.PriseRendezVous.CategoriesPrestations
{
    public class PrestationsCategoriesViewModel : PageViewModelBase
    {
        ObservableRangeCollection<PrestationCategoriesItemViewModel> _prestationCategoriesList = new ObservableRangeCollection<PrestationCategoriesItemViewModel>();
        public ObservableRangeCollection<PrestationCategoriesItemViewModel> PrestationCategoriesList
        {
            get => _prestationCategoriesList;
            set
            {
                SetDataBoundProperty(ref _prestationCategoriesList, value);
            }
        }

        public PrestationsCategoriesViewModel()
            : base(StatisticsInfo.Modules.PriseRendezVousPrendreRendezVous, TrackView.None)
        {
        }

        /// <summary>
        /// The finally block resets IsLoaded and IsLoading even when LoadAsync throws, so the page
        /// does not stay in its loading state.
        /// </summary>
        public override async Task OnAppearingAsync()
        {
            try
            {
                IsLoaded = false;
                IsLoading = true;

                await LoadAsync();
            }
            finally
            {
                IsLoaded = true;
                IsLoading = false;
            }
        }

        async Task LoadAsync()
        {
            // Without a concept id there is nothing to request, so the method returns and the list
            // keeps whatever it already held.
            if (PriseRendezVousViewModelData.ConceptData.ConceptId == null)
                return;

            var crcCacheService = DependencyService.Get<CRCCacheService>();
            var payload = new PrestationCategoriesPayload
            {
                IdConcept = PriseRendezVousViewModelData.ConceptData.ConceptId,
            };

            var categoriesResponse = await crcCacheService.FetchAsync<PrestationCategoriesResponse>(
                ServiceDescriptor.GET_CATEGORIES_PRESTATIONS,
                ViewModelCancellationToken,
                payload
            );

            if (!categoriesResponse.IsSuccessful)
            {
                // When the token was cancelled no error is shown; in both cases the list is left
                // unchanged.
                if (!ViewModelCancellationToken.IsCancellationRequested)
                    PrestationPageLoadErrorHandler.HandleOnPageLoadServerError(categoriesResponse, this.NavigationService);
                return;
            }

            // Select is lazy, so ReplaceRange enumerates it and builds one item per category, each
            // with SelectCategory as its callback.
            var categories = categoriesResponse.ListCategoriePrestations.Select(prestationCategory => new PrestationCategoriesItemViewModel(prestationCategory, PriseRendezVousViewModelData.ConceptData.ConceptId, SelectCategory));

            PrestationCategoriesList.ReplaceRange(categories);
        }

        private void SelectCategory(PrestationCategoriesItemViewModel categoriesItemViewModel)
        {
            // Id and title must be written before the push, because PrestationsViewModel reads
            // them for its request payload and its Title.
            PriseRendezVousViewModelData.PrestationCategoryData.PrestationCategoryId = categoriesItemViewModel.Id;
            PriseRendezVousViewModelData.PrestationCategoryData.PrestationCategoryTitle = categoriesItemViewModel.Title;

            var priseRendezVousPrestationViewModel = new PrestationsViewModel();
            NavigationService.Push(priseRendezVousPrestationViewModel);
        }
    }
}
