/*
 * Shows one concept page. When the page appears, it warns if offline, then finds the concept whose
 * Id matches the "id" navigation parameter in the cached store referential and wraps it in a
 * ConceptItemViewModel. Setting Concept resets the pin label, tells the base class the current
 * shop and raises a change for the exceptional opening hours. The map popup opens an itinerary
 * modal for the concept. The booking command fills the shared booking data, then pushes the
 * service category screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Messaging;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Models.Magasin;
using Xamarin.Essentials;
using Bill.Core.Commands;
using Bill.ViewModels.PriseRendezVous;
using Bill.ViewModels.PriseRendezVous.CategoriesPrestations;

namespace Bill.ViewModels.Magasin
{
    public class ConceptViewModel : MagasinViewModelBase
    {

        #region Const

        internal const string ConceptIdKey = "id";

        #endregion


        #region Properties

        private ConceptItemViewModel _concept;
        public ConceptItemViewModel Concept
        {
            get => _concept;
            set
            {
                // The block runs only when SetDataBoundProperty returns true.
                if (SetDataBoundProperty(ref _concept, value, false, nameof(Concept)))
                {
                    PinLabel = " ";
                    OnCurrentMagasinUpdate(_concept);
                    // HorairesExceptionnels is derived from Concept, so its change has to be
                    // raised here for bindings to refresh.
                    OnPropertyChanged(nameof(HorairesExceptionnels));
                }
            }
        }

        /// <summary>
        /// With no concept loaded, this returns a new empty list, never null.
        /// </summary>
        public List<Horaire> HorairesExceptionnels => Concept?.HorairesExceptionnels ?? new List<Horaire>();

        #endregion


        #region Constructor

        public ConceptViewModel() : base(Business.Services.Statistics.StatisticsInfo.Modules.None, Business.Services.BatchProxyService.TrackView.None)
        {

        }

        #endregion


        #region Methods


        public override Task OnAppearingAsync()
        {
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnection, DisplayStatusMessage.Severity.Warning));
            }

            // Loading still runs when offline, and the cache lookup decides whether data exists.
            return LoadAsync();
        }


        private async Task LoadAsync()
        {
            try
            {
                IsLoaded = false;
                IsLoading = true;

                var idParameter = Parameters.FirstOrDefault(parameter => parameter.Key == ConceptIdKey);
                // Without an id parameter nothing is fetched, yet IsLoaded still ends true and
                // Concept stays unchanged.
                if (idParameter != null)
                {
                    var referentialMagasin = await DependencyService.Get<CRCCacheService>(DependencyFetchTarget.GlobalInstance).GetOrFetchAsync<ReferentialMagasin>(ServiceDescriptor.MON_MAGASIN, ViewModelCancellationToken);

                    // A null referential returns early and leaves IsLoaded false; the finally
                    // block still clears IsLoading.
                    if (referentialMagasin == null)
                    {
                        NoConnectionNoData = true;
                        return;
                    }

                    var foundConcept = referentialMagasin.Concepts.FirstOrDefault(concept => concept.Id == idParameter.Value);
                    // An unknown id leaves Concept as it was and raises no error.
                    if (foundConcept != null)
                    {
                        Concept = new ConceptItemViewModel(foundConcept);
                    }
                }

                IsLoaded = true;
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion


        #region Overrides

        protected override void MapPopup()
        {
            var mapViewModel = new ItineraryViewModel();
            // Without a concept, the itinerary opens with no Place set.
            if (Concept != null)
            {
                mapViewModel.Place = Concept;
            }


            NavigationService.PushModal(mapViewModel, true);
        }

        // The brand page's "Prendre rendez-vous" button (ConceptPage.xaml) starts a booking for this concept.
        public CommandWithLogging GoToPriseRendezVousCommand => new CommandWithLogging(GoToPriseRendezVous, Business.Services.Statistics.StatisticsInfo.Modules.PriseRendezVousPrendreRendezVous);

        private void GoToPriseRendezVous()
        {
            // Shared booking data is reset first so fields from an earlier booking do not carry over.
            PriseRendezVousViewModelData.ResetData();
            // The concept's id, name and address are copied into the shared booking data that the
            // booking screens read after navigation.
            PriseRendezVousViewModelData.ConceptData.ConceptId = Concept.ConceptId;
            PriseRendezVousViewModelData.ConceptData.ConceptName = Concept.Name;
            PriseRendezVousViewModelData.ConceptData.ConceptAddress = Concept.Address;

            NavigationService.Push<PrestationsCategoriesViewModel>(true, false);
        }

        #endregion
    }
}
