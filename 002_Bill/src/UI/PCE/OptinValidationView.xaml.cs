/*
 * Code-behind for a page derived from PopupPageBase; its only work is building the layout declared
 * in markup.
 */
using Bill.Controls.Navigation;

namespace Bill.UI.PCE
{
    public partial class OptinValidationView : PopupPageBase
    {
        public OptinValidationView()
        {
            // Creates the controls declared in the paired XAML file, so named elements exist only
            // after this call.
            InitializeComponent();
        }
    }
}
