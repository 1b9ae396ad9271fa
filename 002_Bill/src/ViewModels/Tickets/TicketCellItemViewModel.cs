/*
 * Builds the display model for one ticket row from a TicketItemResponse. The constructor does all
 * the work once: it copies the text fields, derives warranty and invoice flags and their singular
 * or plural labels from the counts, and formats the date. The ids and the raw date stay private
 * and are used only when the row's command opens the ticket detail. The detail view model is given
 * the ids and the date as parameters and pushed through the navigation service, which is resolved
 * from DependencyService at construction.
 */
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.Services;
using System;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets
{
    public class TicketCellItemViewModel
    {
        private readonly NavigationService _navigationService;


        /// <summary>
        /// Kept only to pass as navigation parameters when the detail page is opened.
        /// </summary>
        private string _idMagasin;
        private string _idTicket;
        private DateTime _date;

        public string MagasinName { get; }
        public string ConceptName { get; }
        public string UrlConcept { get; }
        public string Montant { get; }

        public string Economie { get; }

        public bool HasGarantie { get; }

        public string GarantieLabel { get; }

        public bool HasFacture { get; }

        public string FactureLabel { get; }

        public bool HasGarantieAndFacture { get; }

        public string DateDisplay { get; }

        public Command ShowDetailTicketCommand
        {
            get
            {
                // A new Command is built on each read of the property, so every binding gets its
                // own instance.
                return new Command(ShowDetailTicket);
            }
        }

        public TicketCellItemViewModel(TicketItemResponse ticketItem)
        {
            _navigationService = DependencyService.Get<NavigationService>();

            _idMagasin = ticketItem.IdMagasin;
            _idTicket = ticketItem.IdTicket;
            _date = ticketItem.Date;

            MagasinName = ticketItem.MagasinName;
            ConceptName = ticketItem.ConceptName;
            UrlConcept = ticketItem.UrlConcept;
            Montant = ticketItem.Montant;
            Economie = ticketItem.Economie;

            // Warranty and invoice counts drive both the flag and the label. With 1 the singular
            // resource is used, with 3 the plural one, and with 0 the flag is false and the label
            // stays null.
            HasGarantie = ticketItem.GarantieCount > 0;
            if (HasGarantie)
            {
                if (ticketItem.GarantieCount == 1)
                    GarantieLabel = TextResources.TicketFacture_Item_Garantie;
                else
                    GarantieLabel = TextResources.TicketFacture_Item_Garanties;
            }


            HasFacture = ticketItem.FactureCount > 0;
            if (HasFacture)
            {
                if (ticketItem.FactureCount == 1)
                    FactureLabel = TextResources.TicketFacture_Item_Facture;
                else
                    FactureLabel = TextResources.TicketFacture_Item_Factures;
            }

            // True only when both counts are above zero, for example 1 warranty and 2 invoices.
            HasGarantieAndFacture = HasFacture && HasGarantie;

            DateDisplay = ticketItem.Date.ToFormattedShortDate(true, false);
        }

        private void ShowDetailTicket()
        {
            TicketDetailViewModel ticketDetail = new TicketDetailViewModel();
            ticketDetail.AddParameter("id", _idTicket);
            ticketDetail.AddParameter("idstore", _idMagasin);
            // The date is passed as text from DateTime.ToString(), which formats with the current
            // culture.
            ticketDetail.AddParameter("date", _date.ToString());
            _navigationService.Push(ticketDetail);
        }
    }
}
