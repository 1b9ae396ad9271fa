/*
 * Page deriving from ContentPageBase whose build-time-compiled XAML is loaded only by its
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Navigation;
using Bill.Data;

namespace Bill.UI.Compte
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MonComptePage : ContentPageBase
	{
		public MonComptePage()
		{
			InitializeComponent();
		}
	}
}
