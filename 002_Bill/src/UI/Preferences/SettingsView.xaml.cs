/*
 * Scrollable view whose content is declared in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Preferences
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ScrollView
    {
        public SettingsView()
        {
            // Builds the XAML-declared content; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
