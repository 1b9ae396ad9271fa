/*
 * A StackLayout view built from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Data;

namespace Bill.UI.InfoProduit
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InfoProduitVideoView : StackLayout
	{
		public InfoProduitVideoView()
		{
			// Loads the XAML-declared children into this layout.
			InitializeComponent();
		}
	}
}
