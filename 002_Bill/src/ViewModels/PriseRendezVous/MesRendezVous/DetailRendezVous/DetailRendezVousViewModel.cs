/*
 * Shows one appointment, held in ItemViewModel, and lets the user cancel it.
 * DeleteRendezVousCommand first asks for confirmation. Only on acceptance does it send the
 * provider and appointment ids to the cancel endpoint through CRCCacheService. A successful
 * response then pops back to the previous page. ItemViewModel must be set before the command runs.
 */
using Bill.Business.Models.PriseRendezVous;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Services;
using Bill.ViewModels.PriseRendezVous.MesRendezVous.Item;
using Xamarin.Forms;

namespace Bill.ViewModels.PriseRendezVous.MesRendezVous.DetailRendezVous
{
    public class DetailRendezVousViewModel : PageViewModelBase
    {
        public MesRendezVousItemViewModel ItemViewModel { get; set; }

        public Command DeleteRendezVousCommand => new Command(DeleteRendezVous);

        public DetailRendezVousViewModel() : base(StatisticsInfo.Modules.PriseRendezVousMesRendezVous)
        {

        }

        /// <summary>
        /// Supprime le rdv
        /// </summary>
        private void DeleteRendezVous()
        {
            // The callback is async, and DeleteRendezVous returns without waiting for it.
            MessageHelper.DisplayConfirmation(null, TextResources.PriseRendezVous_Mes_RendezVous_Confirmation_Supprimer_Rdv,
            async isConfirmationAccepted =>
            {
                try
                {
                    // Returning on refusal still passes through finally, which sets IsLoading to
                    // false even though it was never set to true.
                    if (isConfirmationAccepted == false)
                    {
                        return;
                    }

                    CRCCacheService crcCacheService = DependencyService.Get<CRCCacheService>();

                    CancelRendezVousPayload cancelRendezVousPayload = new CancelRendezVousPayload
                    {
                        IdPrestataire = ItemViewModel.IdPrestataire,
                        IdRendezVous = ItemViewModel.IdRendezVous
                    };

                    IsLoading = true;

                    GenericResponse genericResponse = await crcCacheService.FetchAsync<GenericResponse>(ServiceDescriptor.CANCEL_PRISE_RENDEZVOUS, ViewModelCancellationToken, cancelRendezVousPayload);

                    // On an unsuccessful response the page stays open, and nothing here shows a
                    // message.
                    if (genericResponse.IsSuccessful)
                    {
                        NavigationService.Pop();
                    }
                }
                finally
                {
                    IsLoading = false;
                }


            });
        }
    }
}
