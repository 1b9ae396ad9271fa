/*
 * Code-behind for a build-time compiled XAML page with no added logic.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MonComptePage
    {
        public MonComptePage()
        { 
			// Builds the page's elements from its XAML markup.
			InitializeComponent();
        }
    }
}
