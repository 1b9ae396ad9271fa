/*
 * Article selection step of an invoice request. Each ArticleFacture is wrapped in a
 * FactureItemViewModel in the same order. Every row selection change calls UpdateUI, which
 * refreshes the request command and the toggle label. RequestFacture maps selected rows back to
 * their source articles by position. It then pushes FactureAddressSelectionViewModel with the
 * ticket, those articles and the reload callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.ViewModels.Tickets.Facture
{
    public class FactureItemsSelectionViewModel : PageViewModelBase
    {
        private Action _reloadDataForFacture;
        private TicketPayload _ticketPayload;
        private List<Business.Models.Tickets.ArticleFacture> _articleFacturesList;
        private List<FactureItemViewModel> _factureItemsList;

        public string PageSubTitle { get; set; }
        public List<FactureItemViewModel> FactureItemsList
        {
            get { return _factureItemsList; }
            set { SetDataBoundProperty(ref _factureItemsList, value); }
        }

        public string ToggleSelectionText
        {
            get
            {
                // Offers "deselect all" when any row is selected, otherwise "select all"; this
                // matches what ToggleSelection does.
                if (FactureItemsList?.Any(article => article.IsSelected) == true) return TextResources.Ticket_SelectionElement_ToutDeselectionner;
                else return TextResources.Ticket_SelectionElement_ToutSelectionner;
            }
        }


        public Command RequestFactureCommand { get; set; }
        public Command ToggleSelectionCommand => new Command(ToggleSelection);

        public FactureItemsSelectionViewModel(List<Business.Models.Tickets.ArticleFacture> articleFacturesList, TicketPayload ticketPayload, Action reloadDataForFacture)
            : base(StatisticsInfo.Modules.Tickets)
        {
            _reloadDataForFacture = reloadDataForFacture;
            _articleFacturesList = articleFacturesList;
            _ticketPayload = ticketPayload;

            // Created before the rows so that their callback, which calls UpdateUI, always finds a
            // command. Enabled only while at least one row is selected.
            RequestFactureCommand = new Command(RequestFacture, () => { return FactureItemsList?.Any(article => article.IsSelected) == true; });
            // Rows keep the order of articleFacturesList; RequestFacture depends on this for its
            // index mapping.
            FactureItemsList = articleFacturesList.Select(article => new FactureItemViewModel(article, () => { UpdateUI(); })).ToList();

            PageSubTitle = string.Format(TextResources.Ticket_SelectionElement_DateTicket, ticketPayload.DateTicket.ToFormattedShortDate());
            IsLoaded = true;
        }

        private void RequestFacture()
        {
            if (IsNetworkConnected)
            {
                List<Business.Models.Tickets.ArticleFacture> listArticleToFacture = new List<Business.Models.Tickets.ArticleFacture>();

                // Unselected rows map to -1 and are dropped. For example, with rows 0 and 2
                // selected out of three, articles [0] and [2] are sent.
                FactureItemsList.Select((element, index) => element.IsSelected ? index : -1)
                    .Where(index => index >= 0)
                    .ForEach(index => listArticleToFacture.Add(_articleFacturesList[index]));

                var requestFacturePayload = new RequestFacturePayload
                {
                    Ticket = _ticketPayload,
                    FactureArticlesList = listArticleToFacture
                };
                NavigationService.Push(new FactureAddressSelectionViewModel(requestFacturePayload, _reloadDataForFacture));
            }
            else MessageHelper.DisplayInformation(TextResources.Ticket_SelectionElement_TitrePopUp, TextResources.Ticket_SelectionElement_PasInternet);
        }

        private void ToggleSelection()
        {
            // Any selection clears every row; otherwise every facturable row is selected.
            if (FactureItemsList.Any(ticket => ticket.IsSelected)) UnselectAllFacturableItems();
            else SelectAllFacturableItems();
        }

        private void UnselectAllFacturableItems()
        {
            foreach (var item in FactureItemsList) item.IsSelected = false;
            // Each row change has already triggered UpdateUI; this final call refreshes even when
            // no row changed.
            UpdateUI();
        }

        private void SelectAllFacturableItems()
        {
            foreach (var item in FactureItemsList)
            {
                // Non-facturable rows stay unselected, matching SelectItem's rule.
                if (!item.IsSelected && item.IsFacturable) item.IsSelected = true;
            }
            UpdateUI();
        }

        private void UpdateUI()
        {
            RequestFactureCommand.ChangeCanExecute();
            OnPropertyChanged(nameof(ToggleSelectionText));
        }

    }
}
