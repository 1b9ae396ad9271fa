/*
 * Code-behind for the non-modal terms page; it only builds the compiled XAML and has no logic of
 * its own.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.CGU;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CGU
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndCondtionsPage : ContentPageBase
    {
        public TermsAndCondtionsPage()
        {
            InitializeComponent();
        }
    }
}
