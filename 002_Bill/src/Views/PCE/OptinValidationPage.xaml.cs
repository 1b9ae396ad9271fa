/*
 * Code-behind for a popup page whose layout is defined in compiled XAML, with no added logic.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.PCE;
namespace Bill.Views.PCE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptinValidationView : PopupPageBase
    {
        public OptinValidationView()
        {
            // Builds the XAML-defined elements; named controls are null until this call runs.
            InitializeComponent();
        }
    }
}
