/*
 * Page code-behind that loads its layout from the paired XAML markup.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CGU
{
    public partial class TermsAndCondtionsPageView : ContentPageBase
    {
        public TermsAndCondtionsPageView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
