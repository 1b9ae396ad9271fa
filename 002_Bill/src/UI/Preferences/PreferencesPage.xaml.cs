using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Preferences
{
    /// <summary>
    /// Page pour modifier les préférences d'un client.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreferencesPage : ContentPageBase
    {
        /// <summary>
        /// Constructeur.
        /// </summary>
        public PreferencesPage()
        {
            // Builds the tabs from XAML; consent tab visibility and sub-views bind to the
            // BindingContext.
            InitializeComponent();
        }
    }
}
