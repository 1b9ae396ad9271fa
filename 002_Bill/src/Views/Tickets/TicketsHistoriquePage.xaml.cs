/*
 * Code-behind for a XAML page compiled at build time; its constructor only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Services;
using Bill.ViewModels.Tickets;

namespace Bill.Views.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TicketsHistoriquePage
    {
        /// <summary>
        /// Named elements from the XAML exist only after InitializeComponent runs.
        /// </summary>
        public TicketsHistoriquePage() =>
            InitializeComponent();
    }
}
