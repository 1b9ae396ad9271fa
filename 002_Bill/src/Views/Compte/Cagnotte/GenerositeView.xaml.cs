/*
 * Code-behind for a Grid view whose XAML is compiled at build time; it adds no logic.
 */
using Bill.ViewModels.Compte.Cagnotte;
using Bill.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Bill.Views.Compte.Cagnotte
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenerositeView : Grid
    {
        public GenerositeView()
        {
            // Loads the children declared in the XAML markup, so without this call the grid stays
            // empty.
            InitializeComponent();
        }
    }
}
