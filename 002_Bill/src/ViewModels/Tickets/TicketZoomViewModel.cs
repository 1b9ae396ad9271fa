/*
 * Holds a ticket's HTML for a modal zoom page, and closes that modal through
 * NavigationService.PopModal.
 */
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets
{
    public class TicketZoomViewModel : PageViewModelBase
    {
        #region Fields
        string _ticketHtml;
        #endregion

        #region Properties

        /// <summary>
        /// Set by whoever opens the zoom page. The view binds to it to render the ticket.
        /// </summary>
        public string TicketHtml
        {
            get => _ticketHtml;
            set => SetDataBoundProperty(ref _ticketHtml, value);
        }

        /// <summary>
        /// The close button of the zoom modal.
        /// </summary>
        public Command GoBackCommand => new Command(() => NavigationService.PopModal());

        #endregion

        #region Constructors

        public TicketZoomViewModel() : base(StatisticsInfo.Modules.Tickets, TrackView.TicketsFactures)
        {
        }

        #endregion
    }
}
