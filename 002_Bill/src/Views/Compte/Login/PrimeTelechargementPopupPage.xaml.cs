/*
 * Popup page whose constructor only builds the layout declared in its XAML.
 */
using Bill.Controls.Navigation;

namespace Bill.Views.Compte.Login
{
    public partial class PrimeTelechargementPopupPage : PopupPageBase
    {
        public PrimeTelechargementPopupPage()
        {
            InitializeComponent();
        }
    }
}
