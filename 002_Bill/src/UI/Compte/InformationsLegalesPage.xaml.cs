/*
 * Code-behind for a XAML page on ContentPageBase; it adds no behavior of its own.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte
{
	[XamlFilePath("UI/Compte/InformationsLegalesPage.xaml")]
	public partial class InformationsLegalesPage : ContentPageBase
	{
		public InformationsLegalesPage()
		{
			// Builds the controls declared in the XAML file.
			InitializeComponent();
		}
	}
}
