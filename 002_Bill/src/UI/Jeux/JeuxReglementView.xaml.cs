/*
 * Code-behind for a popup page whose whole layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Navigation;

namespace Bill.UI.Jeux
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JeuxReglementView : PopupPageBase
    {
        public JeuxReglementView()
        {
            // Builds the XAML-declared controls; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
