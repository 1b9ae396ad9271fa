/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.Shopping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AvantagesView : ContentView
    {
		public AvantagesView()
        {
			// Builds the XAML layout; named elements exist only after this call.
			InitializeComponent();
		}
	}
}
