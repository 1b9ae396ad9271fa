/*
 * Grid-based cell whose content comes from its XAML, compiled at build time instead of parsed at
 * runtime.
 */
using Bill.Business.Models.MaSelection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaSelection.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleCell : Grid
    {
        public ArticleCell()
        {
            InitializeComponent();
        }
    }
}
