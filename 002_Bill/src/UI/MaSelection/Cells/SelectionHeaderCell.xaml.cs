/*
 * Grid whose child layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.MaSelection.Cells {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SelectionHeaderCell : Grid {
        public SelectionHeaderCell () {
            // Builds the children from the XAML markup, so it must run first.
            InitializeComponent ();
        }
    }
}
