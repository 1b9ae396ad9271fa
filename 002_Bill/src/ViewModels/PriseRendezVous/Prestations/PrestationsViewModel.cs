/*
 * Shows the services of the category chosen on the previous page, fetching them with the concept
 * and category ids from the shared PriseRendezVousViewModelData. Each row gets two commands: one
 * opens a modal with the service's details, and the other stores the service's id, title and
 * duration in the shared data and moves on to date and time selection. A failed fetch goes to the
 * shared page-load error handler unless the load was cancelled.
 */
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.PriseRendezVous.Prestations;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Collections;
using Bill.Utils.Helpers;
using Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection;
using Bill.ViewModels.PriseRendezVous.Prestations.PrestationInfo;
using Xamarin.Forms;
using static Bill.Business.Services.BatchProxyService;

namespace Bill.ViewModels.PriseRendezVous.Prestations
{
    public class PrestationsViewModel : PageViewModelBase
    {
        /// <summary>
        /// Read from the shared data on each access, so it reflects the category the categories
        /// page set before navigating here.
        /// </summary>
        public string Title => PriseRendezVousViewModelData.PrestationCategoryData.PrestationCategoryTitle;
        public ObservableRangeCollection<PrestationItemViewModel> PrestationList { get; } = new ObservableRangeCollection<PrestationItemViewModel>();

        public PrestationsViewModel()
            :base(StatisticsInfo.Modules.PriseRendezVousPrendreRendezVous, TrackView.None)
        {
        }

        public override async Task OnAppearingAsync()
        {
            IsLoaded = false;
            IsLoading = true;

            await LoadAsync();

            IsLoaded = true;
            IsLoading = false;
        }

        async Task LoadAsync()
        {
            var crcCacheService = DependencyService.Get<CRCCacheService>();

            // Fill payload
            var payload = new PrestationsPayload
            {
                IdConcept = PriseRendezVousViewModelData.ConceptData.ConceptId,
                IdCategoriePrestation = PriseRendezVousViewModelData.PrestationCategoryData.PrestationCategoryId
            };

            // Fetch
            var prestationResponse = await crcCacheService.FetchAsync<PrestationsResponse>(
                ServiceDescriptor.GET_PRESTATION,
                ViewModelCancellationToken,
                payload
            );

            if (!prestationResponse.IsSuccessful)
            {
                if (!ViewModelCancellationToken.IsCancellationRequested)
                    PrestationPageLoadErrorHandler.HandleOnPageLoadServerError(prestationResponse, this.NavigationService);
                return;
            }

            // Both commands are Command<PrestationItemViewModel>, so their actions receive the row
            // through the command parameter and the view has to bind the row as that parameter; a
            // fresh pair is created for each row.
            var prestations = prestationResponse.PrestationList.Select(prestation => new PrestationItemViewModel(
                    prestation,
                    gotoInfoPageCommand: new Command<PrestationItemViewModel>(GotoInfoPage),
                    gotoPrestationHoraireSelectionCommand: new Command<PrestationItemViewModel>(GotoPrestationDateAndTimeSelectionPage)
            ));

            // ReplaceRange swaps the whole list in one call, so a reload does not append to
            // earlier rows.
            PrestationList.ReplaceRange(prestations);

        }

        void GotoInfoPage(PrestationItemViewModel prestationItemViewModel)
        {
            var prestationInfoViewModel = new PrestationInfoViewModel
            {
                Title = prestationItemViewModel.Title,
                Description = prestationItemViewModel.Description,
                Price = prestationItemViewModel.Price
            };

            // Shown modally on top of the list; the info page gets copies of the row's texts
            // rather than the row itself.
            NavigationService.PushModal(prestationInfoViewModel, true);
        }

        void GotoPrestationDateAndTimeSelectionPage(PrestationItemViewModel prestationItemViewModel)
        {
            // These three values are read later: the contact-details page shows the title and
            // duration, and its booking payload sends the id.
            PriseRendezVousViewModelData.PrestationData.PrestationId = prestationItemViewModel.Id;
            PriseRendezVousViewModelData.PrestationData.PrestationTitle = prestationItemViewModel.Title;
            PriseRendezVousViewModelData.PrestationData.PrestationDuration = prestationItemViewModel.Duration;

            var prestationDateAndTimeSelectionViewModel = new PrestationDateAndTimeSelectionViewModel();
            NavigationService.Push(prestationDateAndTimeSelectionViewModel);
        }
    }
}
