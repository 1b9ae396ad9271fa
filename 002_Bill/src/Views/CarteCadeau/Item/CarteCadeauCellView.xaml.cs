/*
 * Grid-based cell view whose constructor loads the layout declared in its paired XAML markup.
 */
using Xamarin.Forms;

namespace Bill.Views.CarteCadeau.Item
{
    public partial class CarteCadeauCellView : Grid
    {
        public CarteCadeauCellView()
        {
            InitializeComponent();
        }
    }
}
