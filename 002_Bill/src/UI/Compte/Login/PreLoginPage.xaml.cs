using Bill.Controls.Form;
using Bill.Controls.Navigation;
using Bill.Data;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.Login
{
    /// <summary>
    /// Page initiale d'enregistrement du mode de paiement
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreLoginPage : ContentPageBaseModal
    {
        /// <summary>
        /// Both base constructor arguments are false; the close behaviour comes from
        /// BackButtonIsClose in the XAML.
        /// </summary>
        public PreLoginPage() : base(false, false)
        {
            InitializeComponent();
        }
    }
}
