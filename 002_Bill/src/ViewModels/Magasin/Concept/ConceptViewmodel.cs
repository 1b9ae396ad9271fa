/*
 * Shows one concept shop, chosen by the "id" navigation parameter. On each appearance it flags an
 * offline state, then reads the shop referential from cache or fetches it, and picks the concept
 * whose Id equals the parameter. Setting Concept updates the shared shop display and the
 * exceptional hours. From there the user can open an itinerary modal or start appointment booking.
 * Booking seeds shared booking data from the concept before pushing the categories page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Bill.ViewModels.PriseRendezVous;
using Bill.ViewModels.PriseRendezVous.CategoriesPrestations;

namespace Bill.ViewModels.Magasin.Concept
{
    public class ConceptViewModel : MagasinViewModelBase
    {
        internal const string ConceptIdKey = "id";

        public ConceptItemViewModel Concept
        {
            get => _concept;
            set
            {
                // Only a changed value updates the shop display and raises HorairesExceptionnels.
                if (SetDataBoundProperty(ref _concept, value))
                {
                    PinLabel = " ";
                    OnCurrentMagasinUpdate(_concept);
                    OnPropertyChanged(nameof(HorairesExceptionnels));
                }
            }
        }

        /// <summary>
        /// Returns a new empty list while no concept is loaded, so bindings never receive null.
        /// </summary>
        public List<Horaire> HorairesExceptionnels => Concept?.HorairesExceptionnels ?? new List<Horaire>();

        public CommandWithLogging GoToPriseRendezVousCommand => new CommandWithLogging(GoToPriseRendezVous, StatisticsInfo.Modules.GO_TO_PRISE_RENDEZVOUS);

        public ConceptViewModel() : base(StatisticsInfo.Modules.CONCEPT)
        {
        }

        public override Task OnAppearingAsync()
        {
            // Being offline only adds a status message; loading still runs and may be served from
            // the cache.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.IN_CAHCE));
            }

            return LoadAsync();
        }

        private async Task LoadAsync()
        {
            try
            {
                IsLoaded = false;
                IsLoading = true;

                var idParameter = Parameters.FirstOrDefault(parameter => parameter.Key == ConceptIdKey);
                // Without an id parameter nothing is fetched, and the page ends as loaded with no
                // concept.
                Logger.WriteLog("id Parameter" + idParameter?.ToString());
                if (idParameter != null)
                {
                    var monMagasinResponse = await Xamarin.Forms.DependencyService.Get<CRCCacheService>().GetOrFetchAsync<ReferentialMagasin>(ServiceDescriptor.MON_MAGASIN, ViewModelCancellationToken);
                    if (monMagasinResponse == null)
                    {
                        // IsLoaded stays false on this path, while the finally block still clears
                        // IsLoading.
                        NoConnectionNoData = true;
                        return;
                    }

                    // When no shop matches the id, FirstOrDefault gives null and nothing is
                    // loaded.
                    var matchingConcept = monMagasinResponse.Concepts.FirstOrDefault(concept => concept.Id == idParameter.Value);
                    if (matchingConcept != null)
                    {
                        Concept = new ConceptItemViewModel(matchingConcept);
                    }
                }

                IsLoaded = true;

            }
            finally
            {
                IsLoading = false;
            }
        }

        protected override void MapPopup()
        {
            var itineraryViewModel = new ItineraryViewModel();
            if (Concept != null)
            {
                // Without a concept, the itinerary opens with no place set.
                itineraryViewModel.Place = Concept;
            }

            NavigationService.PushModal(itineraryViewModel, true);
        }

        private void GoToPriseRendezVous()
        {
            // The booking data is shared, so it is reset before this concept's values are written.
            // Concept must be set, or the next line throws.
            PriseRendezVousViewModelData.ResetData();
            PriseRendezVousViewModelData.ConceptData.ConceptId = Concept.ConceptId;
            PriseRendezVousViewModelData.ConceptData.ConceptName = Concept.Name;
            PriseRendezVousViewModelData.ConceptData.ConceptAddress = Concept.Address;

            NavigationService.Push<PrestationsCategoriesViewModel>(true, false);
        }

        private ConceptItemViewModel _concept;
    }
}
