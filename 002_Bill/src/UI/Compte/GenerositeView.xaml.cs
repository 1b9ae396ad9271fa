/*
 * Code-behind for a Grid whose layout is declared in XAML and compiled at build time.
 */
using Bill.Controls.Containers;
using Bill.Models.Compte;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenerositeView : Grid
    {
        public GenerositeView()
        {
            // Builds the XAML-declared children; named elements stay unset until this runs.
            InitializeComponent();
        }

	}
}
