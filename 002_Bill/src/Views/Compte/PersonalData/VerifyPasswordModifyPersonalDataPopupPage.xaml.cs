/*
 * Code-behind for a popup page derived from PopupPageBase; XAML is compiled at build time.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.PersonalData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyPasswordModifyPersonalDataPopupPage : PopupPageBase
    {
        public VerifyPasswordModifyPersonalDataPopupPage()
        {
            // Builds the XAML-defined elements; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
