/*
 * Shows a booked appointment and offers three follow-ups: book again at the same concept, open the
 * appointment list, or add the event to the device calendar from an ICS string. The page that
 * creates it assigns every displayed value, because by then the shared booking data has already
 * been reset.
 */
using System;
using Bill.Business.Core;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.PriseRendezVous.CategoriesPrestations;
using Bill.ViewModels.PriseRendezVous.MesRendezVous;
using Xamarin.Forms;
using static Bill.Business.Services.BatchProxyService;

namespace Bill.ViewModels.PriseRendezVous.PriseRendezVousConfirmed
{
    public class PriseRendezVousConfirmedViewModel : PageViewModelBase
    {

        public string ConceptId { get; set; }
        public string ConceptName { get; set; }
        public string PrestationTitle { get; set; }
        public string ConceptAddress { get; set; }
        public string Duration { get; set; }
        public string IcsString { get; set; }
        public string DateHeureRendezVousDurationFormatted { get; set; }
        /// <summary>
        /// Each of these three properties creates a new Command on every read.
        /// </summary>
        public Command NewPriseRendezVousCommand => new Command(NewPriseRendezVous);
        public Command MesRendezVousCommand => new Command(MesRendezVous);
        public Command AddToCalendarCommand => new Command(AddToCalendar);

        public PriseRendezVousConfirmedViewModel() 
            : base(StatisticsInfo.Modules.PriseRendezVousPrendreRendezVous, TrackView.None)
        {
        }

        private void NewPriseRendezVous()
        {
            // The shared data was cleared after the booking, so the concept is written back here;
            // the categories page returns without loading when ConceptId is null.
            PriseRendezVousViewModelData.ConceptData.ConceptId = ConceptId;
            PriseRendezVousViewModelData.ConceptData.ConceptName = ConceptName;
            PriseRendezVousViewModelData.ConceptData.ConceptAddress = ConceptAddress;

            var priseRendezVousCategoriesViewModel = new PrestationsCategoriesViewModel();
            NavigationService.Push(priseRendezVousCategoriesViewModel);
        }

        private void MesRendezVous()
        {
            var mesRendezVousViewModel = new MesRendezVousViewModel();
            NavigationService.Push(mesRendezVousViewModel);
        }

        private void AddToCalendar()
        {
            try
            {
                var calendarClient = new CalendarClient();
                calendarClient.AddEventToCalendar(this.IcsString, null);
            }
            catch (Exception exc)
            {
                // Calendar failures are only logged, and the user gets no message.
                Logger.WriteLog(exc);
            }
        }
    }
}
