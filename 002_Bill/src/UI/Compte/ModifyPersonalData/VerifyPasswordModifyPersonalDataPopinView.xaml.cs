/*
 * Code-behind for a popup page derived from PopupPageBase, whose layout is compiled from its
 * paired XAML file.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.ModifyPersonalData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyPasswordModifyPersonalDataPopinView : PopupPageBase
    {
        public VerifyPasswordModifyPersonalDataPopinView()
        {
            // Builds the controls declared in the XAML, and fields for named elements stay unset
            // until this runs.
            InitializeComponent();
        }
    }
}
