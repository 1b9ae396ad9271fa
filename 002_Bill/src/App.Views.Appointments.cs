/*
 * Pairs the appointment screens' view models with their views, listed in booking order:
 * categories, services, one service's info, date and time, contact details, confirmation. The list
 * of booked appointments and one appointment's detail follow. Every call uses the two-type
 * Register with no tab, card status or link template, so nothing in this area sets a link that
 * opens one of these screens.
 */
using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Booking an appointment (categories, services, service details, free slots, contact and
        /// vehicle details, confirmation) and my appointments with their detail.
        /// </summary>
        static partial void RegisterAppointmentsViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.CategoriesPrestations.PrestationsCategoriesViewModel, Bill.Views.PriseRendezVous.PrestationsCategories.PrestationsCategoriesPage>();
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.Prestations.PrestationsViewModel, Bill.Views.PriseRendezVous.Prestations.PrestationsPage>();
            // The service info is registered against a PageModal view, while the surrounding
            // booking steps use Page views.
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.Prestations.PrestationInfo.PrestationInfoViewModel, Bill.Views.PriseRendezVous.Prestations.PrestationInfo.PrestationInfoPageModal>();
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection.PrestationDateAndTimeSelectionViewModel, Bill.Views.PriseRendezVous.PrestationDateAndTimeSelection.PrestationDateAndTimeSelectionPage>();
            // The view model and its view sit in namespaces with different names
            // (PriseRendezVousContactDetails and VosCoordonnees); both fully qualified names must
            // change together if either moves.
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.PriseRendezVousContactDetails.PriseRendezVousContactDetailsViewModel, Bill.Views.PriseRendezVous.VosCoordonnees.PriseRendezVousContactDetailsPage>();
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.PriseRendezVousConfirmed.PriseRendezVousConfirmedViewModel, Bill.Views.PriseRendezVous.PrestationConfirmation.PriseRendezVousConfirmedPage>();
            // The booked-appointments list and its detail share the PriseRendezVous namespaces
            // with the booking flow but sit under MesRendezVous.
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.MesRendezVous.MesRendezVousViewModel, Bill.Views.PriseRendezVous.MesRendezVous.MesRendezVousPage>();
            viewFactory.Register<Bill.ViewModels.PriseRendezVous.MesRendezVous.DetailRendezVous.DetailRendezVousViewModel, Bill.Views.PriseRendezVous.MesRendezVous.DetailRendezVous.DetailRendezVousPage>();
        }
    }
}
