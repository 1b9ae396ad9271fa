/*
 * Code-behind for a tab view whose whole layout is declared in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Controls;
using Bill.Services;
using Bill.Controls.Navigation;
using Bill.UI.Jeux.Weko.Parts;
using Bill.Data;

namespace Bill.UI.Jeux.Weko
{
	public partial class WekoResultDetailView : TabContentView
	{
		public WekoResultDetailView ()
		{
			// Builds the XAML-declared controls; without this call the view stays empty.
			InitializeComponent ();
		}
	}
}
