/*
 * Code-behind for a modal page that only loads its compiled XAML layout, passing false for both
 * PageModal constructor flags.
 */
using Bill.Controls.Form;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefreshFidelityCardView : PageModal
    {
        public RefreshFidelityCardView() : base(false, false)
        {
            InitializeComponent();
        }
    }
}
