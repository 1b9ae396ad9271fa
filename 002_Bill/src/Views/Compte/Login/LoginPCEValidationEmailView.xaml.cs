/*
 * Code-behind for a reusable StackLayout whose child controls are declared in its paired XAML
 * markup.
 */
using Bill.Business.Resources;
using Bill.ViewModels.Compte.Login;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.Login
{
    public partial class LoginPCEValidationEmailView : StackLayout
    {
        #region Constructeur

        public LoginPCEValidationEmailView( )
        {
            // Builds the children declared in the XAML; without this call the layout stays empty.
            InitializeComponent( );
        }

        #endregion
    }
}
