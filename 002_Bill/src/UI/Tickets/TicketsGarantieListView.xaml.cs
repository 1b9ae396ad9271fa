/*
 * Code-behind for a Xamarin.Forms Grid whose child views come from its paired XAML markup.
 */
using Bill.Controls;
using Bill.Controls.Containers;
using Bill.Data;
using Bill.Services;
using Bill.Services.WebService;
using Bill.UI.Base;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketsGarantieListView : Grid
    {
		public TicketsGarantieListView()
		{
            // Builds the children declared in the XAML, so they exist only after this call.
            InitializeComponent();
        }
	}
}
