/*
 * Code-behind for a tab content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Marche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcheDetailView : Bill.Controls.Navigation.TabContentView
    {
        public MarcheDetailView()
        {
            // Loads the paired XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
