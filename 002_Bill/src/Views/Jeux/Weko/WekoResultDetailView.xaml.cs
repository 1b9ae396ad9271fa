/*
 * Code-behind for a build-time-compiled XAML page that only loads its markup when constructed.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Weko;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Weko
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WekoResultDetailView : ContentPageBase
	{
		public WekoResultDetailView()
		{
			// Creates the controls declared in the XAML, so it must run before they are touched.
			InitializeComponent();
		}
	}
}
