/*
 * Code-behind for a modal page whose content comes from its paired XAML, with the base modal page
 * set up first using two false flags.
 */
using Bill.AttachedProperties;
using Bill.Business.Resources;
using Bill.Controls.Form;
using Bill.Controls.Navigation;
using Bill.ViewModels.Compte.Login;
using Bill.Views.Compte.Incitation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.Login
{
    public partial class PreLoginPage : ContentPageBaseModal
    {
        #region Constructeur

        public PreLoginPage( ) : base( false, false )
        {
            // Runs after the base constructor, so the XAML content is added to a page whose base
            // setup is already done.
            InitializeComponent( );
        }

        #endregion
    }
}
