/*
 * Code-behind for a page whose constructor only loads its XAML-declared layout.
 */
using Bill.Controls.Navigation;

namespace Bill.Views.Tickets.Facture
{
    public partial class FactureItemsSelectionView : ContentPageBase
    {
        public FactureItemsSelectionView()
        {
            InitializeComponent();
        }
    }
}
