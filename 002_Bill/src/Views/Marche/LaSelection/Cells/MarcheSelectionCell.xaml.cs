/*
 * Grid subclass whose constructor loads its layout from the paired XAML.
 */
using Xamarin.Forms;

namespace Bill.Views.Marche.LaSelection.Cells {

    public partial class MarcheSelectionCell : Grid {

        public MarcheSelectionCell() {
            InitializeComponent();
        }
    }
}
