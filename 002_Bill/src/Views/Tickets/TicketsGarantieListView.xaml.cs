/*
 * A Grid-based view whose content is defined in XAML that is compiled at build time.
 */
using Bill.ViewModels.Tickets;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.Views.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketsGarantieListView : Grid
    {
        public TicketsGarantieListView()
        {
            // Loads the XAML content into this Grid; named elements stay null until this call has
            // run.
            InitializeComponent();
        }
    }
}
