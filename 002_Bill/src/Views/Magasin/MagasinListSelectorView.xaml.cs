/*
 * A Xamarin.Forms Grid whose children are declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
    public partial class MagasinListSelectorView : Grid
    {
        public MagasinListSelectorView()
        {
            // Loads the XAML content; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
