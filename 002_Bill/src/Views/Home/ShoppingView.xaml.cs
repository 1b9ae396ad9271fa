/*
 * Code-behind for a Grid whose layout is declared in XAML and compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShoppingView : Grid
    {
        #region Constructors

        public ShoppingView()
        {
            // Builds the children declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }

        #endregion
    }
}
