/*
 * A scrollable view whose content is declared in XAML and built when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;
using Bill.ViewModels.Preferences;

namespace Bill.Views.Preferences
{
    public partial class SettingsView : ScrollView
    {
        public SettingsView()
        {
            // This loads the XAML-declared children; without this call the view would show
            // nothing.
            InitializeComponent();
        }
    }
}
