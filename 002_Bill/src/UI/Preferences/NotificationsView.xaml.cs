/*
 * Scrollable view whose content is declared in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Data;

namespace Bill.UI.Preferences
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsView : ScrollView
    {
        public NotificationsView()
        {
            // Builds the XAML-declared content; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
