/*
 * Code-behind for a Grid whose whole layout comes from its build-time-compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WinTombolaHistoryTwoPrizeCell : Grid
	{
		public WinTombolaHistoryTwoPrizeCell()
		{
			InitializeComponent();
		}
	}
}
