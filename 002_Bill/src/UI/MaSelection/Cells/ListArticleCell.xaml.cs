/*
 * Code-behind for a Grid cell whose children come from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.MaSelection.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListArticleCell : Grid
    {
        public ListArticleCell() => InitializeComponent();
    }
}
