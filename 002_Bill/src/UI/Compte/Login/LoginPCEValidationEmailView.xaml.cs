/*
 * Code-behind for a StackLayout whose content comes entirely from its compiled XAML, adding no
 * logic of its own.
 */
using Bill.Data;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.Login
{
    /// <summary>
    /// Vue de modification de l'email
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPCEValidationEmailView : StackLayout
    {
        public LoginPCEValidationEmailView()
        {
            // Builds the children declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
