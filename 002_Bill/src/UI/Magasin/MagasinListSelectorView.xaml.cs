/*
 * Code-behind for a Xamarin.Forms Grid whose content is defined in paired XAML markup.
 */
using Xamarin.Forms;

namespace Bill.UI.Magasin
{
    public partial class MagasinListSelectorView : Grid
	{
		public MagasinListSelectorView()
		{
			// Loads the XAML-declared children; without this call the grid stays empty.
			InitializeComponent();
		}
	}
}
