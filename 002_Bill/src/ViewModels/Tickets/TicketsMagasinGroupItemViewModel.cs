/*
 * A titled group of store items, used as one section of the grouped store list.
 */
using Bill.Core.Collections;

namespace Bill.ViewModels.Tickets
{
    public class TicketsMagasinGroupItemViewModel : ObservableRangeCollection<TicketsMagasinItemViewModel>
    {
        public string Title { get; set; }
    }
}
