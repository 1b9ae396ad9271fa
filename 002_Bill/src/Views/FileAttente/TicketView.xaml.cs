/*
 * A Grid-based view whose children are built from its XAML markup.
 */
using Xamarin.Forms;

namespace Bill.Views.FileAttente
{
    public partial class TicketView : Grid
    {
        public TicketView()
        {
            // Builds the XAML-defined layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
