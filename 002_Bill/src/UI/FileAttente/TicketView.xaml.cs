/*
 * Grid-based view whose layout is declared in XAML compiled at build time.
 */
using Bill.Controls.Images;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.FileAttente
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketView : Grid
	{
		/// <summary>
		/// Builds the XAML-declared children; without this call the grid stays empty.
		/// </summary>
		public TicketView() => InitializeComponent();
	}
}
