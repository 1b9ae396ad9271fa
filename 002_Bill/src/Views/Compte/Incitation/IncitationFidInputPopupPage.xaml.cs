/*
 * Code-behind for a popup page whose layout comes from build-time compiled XAML, adding no logic
 * of its own.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.Incitation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncitationFidInputPopupPage : PopupPageBase
    {
        public IncitationFidInputPopupPage()
        {
            // Builds the controls declared in the XAML, so it must run before any of them is used.
            InitializeComponent();
        }
    }
}
