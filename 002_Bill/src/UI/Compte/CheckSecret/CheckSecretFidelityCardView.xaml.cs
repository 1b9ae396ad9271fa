/*
 * Code-behind for a modal page whose whole layout is declared in its XAML markup.
 */
using Bill.AttachedProperties;
using Bill.Controls;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.CheckSecret
{
    public partial class CheckSecretFidelityCardView : PageModal
    {
        public CheckSecretFidelityCardView() : base(false, false)
        {
            // Builds the controls declared in the XAML, so it must run before any of them are
            // used.
            InitializeComponent();
        }
    }
}
