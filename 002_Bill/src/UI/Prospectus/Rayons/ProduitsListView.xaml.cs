/*
 * Code-behind for a XAML-compiled tab content view whose constructor only loads its markup.
 */
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Core;
using Bill.Models.Prospectus.Rayons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Prospectus.Rayons
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProduitsListView : TabContentView
	{
		public ProduitsListView()
		{
			// Builds the controls declared in the paired XAML; without this call the view stays
			// empty.
			InitializeComponent();
		}
	}
}
