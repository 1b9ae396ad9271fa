/*
 * Code-behind for a XAML-defined view used as tab content, with its XAML compiled at build time.
 */
using Bill.Controls.Navigation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.Advantages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvantagesHistoryView : TabContentView
    {
        public AdvantagesHistoryView()
        {
            // Builds the XAML-declared elements, so it must run before named elements are used.
            InitializeComponent();
        }
    }
}
