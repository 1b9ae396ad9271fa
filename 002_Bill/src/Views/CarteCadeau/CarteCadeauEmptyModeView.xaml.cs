/*
 * Code-behind for a Grid whose content comes from its paired XAML, compiled at build time.
 */
using Bill.ViewModels.CarteCadeau;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CarteCadeau
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarteCadeauEmptyModeView : Grid
    {
        public CarteCadeauEmptyModeView()
        {
            // Loads the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
