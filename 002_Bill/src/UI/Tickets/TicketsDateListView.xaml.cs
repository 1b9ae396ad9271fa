/*
 * Xamarin.Forms Grid view whose content comes from its paired XAML markup.
 */
using Bill.Controls.Containers;
using Bill.Data;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketsDateListView : Grid
    {
        public TicketsDateListView ()
        {
            // Builds the children declared in the XAML.
            InitializeComponent ();
        }
    }
}
