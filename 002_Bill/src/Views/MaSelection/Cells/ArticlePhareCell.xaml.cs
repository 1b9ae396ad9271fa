/*
 * Grid-based cell built from its compiled XAML; this code-behind only loads that layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaSelection.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticlePhareCell : Grid
    {
        public ArticlePhareCell()
        {
            InitializeComponent();
        }
    }
}
