/*
 * Code-behind for a build-time compiled XAML page with no added logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TicketsListPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML.
        /// </summary>
        public TicketsListPage() =>
            InitializeComponent();
    }
}
