/*
 * Code-behind for a XAML-compiled page; its constructor only builds the markup-defined content.
 */
using Bill.Controls.Navigation;
using Bill.Services;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaCarte
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FidelityCardPage : ContentPageBase
	{
		public FidelityCardPage()
        {
			// Builds the page's XAML-defined content, which must exist before other code uses it.
			InitializeComponent();
        }
    }
}
