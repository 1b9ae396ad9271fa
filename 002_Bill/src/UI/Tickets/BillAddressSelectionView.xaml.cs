/*
 * Code-behind for a TabContentView whose layout is declared in XAML that is compiled at build
 * time.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Tickets
{
    [XamlCompilation(compilationMode: XamlCompilationOptions.Compile)]
    public partial class BillAddressSelectionView : TabContentView
    {
        public BillAddressSelectionView()
        {
            // Builds the controls declared in the XAML; named elements are not set until this call
            // runs.
            InitializeComponent();
        }
    }
}
