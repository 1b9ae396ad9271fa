/*
 * Code-behind for a page whose constructor builds its XAML-declared content.
 */
using Bill.Controls.Navigation;

namespace Bill.Views.PriseRendezVous.Prestations
{
	public partial class PrestationsPage : ContentPageBase
    {
		public PrestationsPage()
		{
			InitializeComponent();
		}
	}
}
