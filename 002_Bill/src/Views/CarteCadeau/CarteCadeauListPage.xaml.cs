/*
 * Page deriving from ContentPageBase whose layout is declared in XAML and compiled at build time.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CarteCadeau
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarteCadeauListPage : ContentPageBase
    {
        public CarteCadeauListPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this call.
            InitializeComponent ();
        }
    }
}
