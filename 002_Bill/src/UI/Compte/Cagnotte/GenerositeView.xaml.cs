/*
 * A Grid view whose content is defined in its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Bill.UI.Compte.Cagnotte
{
    public partial class GenerositeView : Grid {
        public GenerositeView()
        {
            // Builds the children declared in XAML; without it the grid stays empty.
            InitializeComponent();
        }
    }
}
