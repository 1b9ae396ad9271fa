/*
 * Page derived from ContentPageBase whose layout comes from compiled XAML, loaded in the
 * constructor with no added logic.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Preferences
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreferencesPage : ContentPageBase
    {
        public PreferencesPage()
        {
            InitializeComponent();
        }
    }
}
