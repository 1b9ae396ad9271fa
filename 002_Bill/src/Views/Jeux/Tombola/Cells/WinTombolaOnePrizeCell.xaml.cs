/*
 * Code-behind for a Grid; its constructor only builds the children declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WinTombolaOnePrizeCell : Grid
	{
		public WinTombolaOnePrizeCell()
		{
			InitializeComponent();
		}
	}
}
