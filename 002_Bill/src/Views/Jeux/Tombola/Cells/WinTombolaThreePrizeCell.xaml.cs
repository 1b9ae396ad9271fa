/*
 * Code-behind for a Grid whose content and bindings are all declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WinTombolaThreePrizeCell : Grid
	{
		public WinTombolaThreePrizeCell()
		{
			InitializeComponent();
		}
	}
}
