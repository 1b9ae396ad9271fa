/*
 * Code-behind for a cell built on CarouselViewControlExtended, with its content declared in XAML
 * compiled at build time.
 */
using Bill.Controls.Containers;
using Xamarin.Forms.Xaml;

namespace Bill.UI.MaSelection.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticlePhareCell : CarouselViewControlExtended
    {
        public ArticlePhareCell() => InitializeComponent();
    }
}
