/*
 * Code-behind for a ContentPageBase page whose layout is declared in XAML.
 */
using Bill.Controls.Navigation;

namespace Bill.Views.PriseRendezVous.VosCoordonnees;

public partial class PriseRendezVousContactDetailsPage : ContentPageBase
{
	/// <summary>
	/// InitializeComponent builds the XAML-declared controls; without it the page shows nothing.
	/// </summary>
	public PriseRendezVousContactDetailsPage() => InitializeComponent();
}
