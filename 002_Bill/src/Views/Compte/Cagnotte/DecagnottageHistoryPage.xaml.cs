/*
 * Code-behind page on ContentPageBase that does nothing but load its compiled XAML layout.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.Cagnotte
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DecagnottageHistoryPage : ContentPageBase
	{
		public DecagnottageHistoryPage()
		{
            // Without this call, the controls declared in the XAML are never created.
            InitializeComponent ();
		}
		
	}

}
