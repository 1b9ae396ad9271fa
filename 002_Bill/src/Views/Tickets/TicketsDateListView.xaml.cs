/*
 * Grid view whose child layout is defined in its XAML markup, loaded at construction.
 */
using Xamarin.Forms;

namespace Bill.Views.Tickets
{
    public partial class TicketsDateListView : Grid
    {
        public TicketsDateListView() => InitializeComponent();
    }
}
