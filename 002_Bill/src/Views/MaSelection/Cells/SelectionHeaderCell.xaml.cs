/*
 * Header cell laid out as a Grid whose elements come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaSelection.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionHeaderCell : Grid
    {
        public SelectionHeaderCell()
        {
            InitializeComponent();
        }
    }
}
