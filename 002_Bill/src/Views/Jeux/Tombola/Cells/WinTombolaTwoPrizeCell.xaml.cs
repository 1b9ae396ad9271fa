/*
 * Code-behind for a Grid; InitializeComponent loads the compiled XAML that defines everything.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WinTombolaTwoPrizeCell : Grid
	{
		public WinTombolaTwoPrizeCell()
		{
			InitializeComponent();
		}
	}
}
