/*
 * Registers eight receipt-related view model and page pairs. The tabs page and the detail page
 * carry a tab, a card status and a link, both built on TicketsTabsViewModel.RootLink. History,
 * list, zoom and the three invoice screens use the defaults.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Receipts (by date, by store, warranty, history), receipt detail and zoom, invoice request.
        /// The detail's link is the one the home page's last-receipt banner opens, over the current tab.
        /// </summary>
        static partial void RegisterReceiptsViews(ViewFactory viewFactory)
        {
            // The receipts tabs page sits under Tabs.Compte and requires CardStatus.WithCard,
            // unlike the All used by the home and card roots.
            viewFactory.Register<Bill.ViewModels.Tickets.TicketsTabsViewModel, Bill.Views.Tickets.TicketsTabsPage>(Tabs.Compte, ViewFactory.CardStatus.WithCard, Bill.ViewModels.Tickets.TicketsTabsViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Tickets.TicketsHistoriqueViewModel, Bill.Views.Tickets.TicketsHistoriquePage>();
            viewFactory.Register<Bill.ViewModels.Tickets.TicketsListViewModel, Bill.Views.Tickets.TicketsListPage>();
            // Uses Tabs.None rather than null or a named tab. The link appends a detailticket path
            // to the tabs page's RootLink, with four braced placeholders in its query: id,
            // idStore, date and fromhome.
            viewFactory.Register<Bill.ViewModels.Tickets.TicketDetailViewModel, Bill.Views.Tickets.TicketDetailPage>(Tabs.None, ViewFactory.CardStatus.WithCard,
                Bill.ViewModels.Tickets.TicketsTabsViewModel.RootLink + "/detailticket?id={id}&idStore={idStore}&date={date}&fromhome={fromhome}");
            viewFactory.Register<Bill.ViewModels.Tickets.TicketZoomViewModel, Bill.Views.Tickets.TicketZoomPage>();
            viewFactory.Register<Bill.ViewModels.Tickets.Facture.FactureItemsSelectionViewModel, Bill.Views.Tickets.Facture.FactureItemsSelectionView>();
            viewFactory.Register<Bill.ViewModels.Tickets.Facture.FactureAddressSelectionViewModel, Bill.Views.Tickets.Facture.FactureAddressSelectionView>();
            viewFactory.Register<Bill.ViewModels.Tickets.Facture.FactureAddressFormViewModel, Bill.Views.Tickets.Facture.FactureAddressFormView>();
        }
    }
}
