/*
 * Code-behind for a Grid view whose constructor builds its layout from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.MaSelection.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaSelectionProduitPhareView : Grid
    {
        public MaSelectionProduitPhareView() => this.InitializeComponent();
    }
}
