/*
 * Code-behind for a Grid cell whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.MaSelection.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleCell : Grid
    {
        public ArticleCell() => InitializeComponent();
    }
}
