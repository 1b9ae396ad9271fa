/*
 * Collection of store items that also carries a display Title.
 */
using Bill.Core.Collections;

namespace Bill.UI.Tickets
{
    public class TicketsMagasinGroupItemViewModel : ObservableRangeCollection<TicketsMagasinItemViewModel>
    {
        public string Title { get; set; }
    }
}
