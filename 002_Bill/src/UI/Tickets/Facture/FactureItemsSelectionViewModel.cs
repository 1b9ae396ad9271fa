/*
 * Drives a page listing a ticket's articles for invoice selection. It builds one row view model
 * per article and keeps the toggle-all label and the request command's enabled state in step with
 * the selection. When online, it sends the selected articles with the ticket to the
 * address-selection page.
 */
using Bill.Data;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using Bill.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.UI.Tickets.Facture
{
    public class FactureItemsSelectionViewModel : PageViewModelBase
	{
		public string PageSubTitle { get; set; }

		Action _reloadDataForFacture;
		TicketPayload _ticketPayload;

		List<ArticleFacture> _articleFacturesList;

		List<FactureItemViewModel> _factureItemsList;
		public List<FactureItemViewModel> FactureItemsList
		{
			get => _factureItemsList;
			set => SetDataBoundProperty(ref _factureItemsList, value);
		}

		/// <summary>
		/// The label offers deselect-all while any row is selected; with no list or no selection it
		/// offers select-all.
		/// </summary>
		public string ToggleSelectionText => FactureItemsList?.Any(article => article.IsSelected) == true ? TextResources.Ticket_SelectionElement_ToutDeselectionner : TextResources.Ticket_SelectionElement_ToutSelectionner;

		public Command RequestFactureCommand { get; set; }

		public Command ToggleSelectionCommand => new Command(ToggleSelection);

		public FactureItemsSelectionViewModel(List<ArticleFacture> articleFacturesList, TicketPayload ticketPayload, Action reloadDataForFacture) : base(StatisticsInfo.Modules.Tickets, BatchProxyService.TrackView.None)
		{
			_reloadDataForFacture = reloadDataForFacture;
			_articleFacturesList = articleFacturesList;
			_ticketPayload = ticketPayload;

			// The command is enabled only while at least one row is selected; UpdateUI
			// re-evaluates this through ChangeCanExecute.
			RequestFactureCommand = new Command(RequestFacture, () => FactureItemsList?.Any(article => article.IsSelected) == true);

			// Each row's callback calls UpdateUI, so a single tap refreshes both the command and
			// the toggle label.
			FactureItemsList = articleFacturesList.Select(article => new FactureItemViewModel(article,
														toggleTextSelection: () =>
														{
															UpdateUI();
														})).ToList();

			PageSubTitle = String.Format(TextResources.Ticket_SelectionElement_DateTicket, ticketPayload.DateTicket.ToFormattedShortDate());

			IsLoaded = true;
		}

		private void RequestFacture()
		{
			if (IsNetworkConnected)
			{
				var listArticleToFacture = new List<ArticleFacture>();

				// Row positions match _articleFacturesList because the rows were built from it in
				// the same order. For example, if rows 0 and 2 are selected, articles 0 and 2 are
				// sent.
				FactureItemsList.Select((element, index) => element.IsSelected ? index : -1)
								.Where(index => index >= 0)
								.ForEach(index =>
								{
									listArticleToFacture.Add(_articleFacturesList[index]);
								});

				var requestFactureList = new RequestFacturePayload()
				{
					Ticket = _ticketPayload,
					FactureArticlesList = listArticleToFacture
				};

				// The reload callback is passed on so the next page can refresh the ticket data.
				NavigationService.Push(new FactureAddressSelectionViewModel(requestFactureList, _reloadDataForFacture));
			}
			else
			{
				MessageHelper.DisplayInformation(TextResources.Ticket_SelectionElement_TitrePopUp, TextResources.Ticket_SelectionElement_PasInternet);
			}
		}

		void ToggleSelection()
		{
			// If any row is selected, every row is cleared; otherwise all facturable rows are
			// selected.
			if (FactureItemsList.Any(ticket => ticket.IsSelected))
			{
				UnselectAllFacturableItems();
			}
			else
			{
				SelectAllFacturableItems();
			}
		}

		void UnselectAllFacturableItems()
		{
			foreach (var item in FactureItemsList)
			{
				item.IsSelected = false;
			}
			// Each changed row has already called UpdateUI; this final call also covers the case
			// where no row changed.
			UpdateUI();
		}

		void SelectAllFacturableItems()
		{
			foreach (var item in FactureItemsList)
			{
				// Non-facturable rows are skipped, keeping them unselected.
				if (!item.IsSelected && item.IsFacturable)
				{
					item.IsSelected = true;
				}
			}
			UpdateUI();
		}

		void UpdateUI()
		{
			RequestFactureCommand.ChangeCanExecute();
			OnPropertyChanged(nameof(ToggleSelectionText));
		}
	}
}
