/*
 * Code-behind for the store list tab view; it only loads its compiled XAML.
 */
using Bill.Controls.Navigation;
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinListView : TabContentView
    {
        public MagasinListView()
        {
            InitializeComponent();
        }
    }
}
