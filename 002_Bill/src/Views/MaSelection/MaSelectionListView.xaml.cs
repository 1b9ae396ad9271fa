/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaSelection
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MaSelectionListView : Controls.Navigation.ContentPageBase
	{
		public MaSelectionListView()
		{
			// Builds the controls declared in XAML; without it the page shows nothing.
			InitializeComponent();
		}
	}
}
