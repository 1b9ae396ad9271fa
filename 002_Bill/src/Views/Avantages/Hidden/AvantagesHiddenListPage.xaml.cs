using Bill.Controls.Navigation;

using Xamarin.Forms;

namespace Bill.Views.Avantages.Hidden
{
	/// <summary>
	///   Page de la liste des avantages masqués
	/// </summary>
	public partial class AvantagesHiddenListPage : ContentPageBase
	{
		public AvantagesHiddenListPage()
		{
			// Loads the XAML: empty-state view when HasAvantages is false, else the two-column
			// grid.
			InitializeComponent();
		}
	}
}
