/*
 * Code-behind for a grid used as a group header cell; it only loads its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Marche.LaSelection.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class MarcheSelectionGroupHeaderCell : Grid
	{
		public MarcheSelectionGroupHeaderCell()
		{
			InitializeComponent();
		}
	}
}
