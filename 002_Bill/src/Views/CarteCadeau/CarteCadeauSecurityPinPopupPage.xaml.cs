/*
 * Popup page on the shared popup base; all its content comes from its compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Bill.Views.CarteCadeau {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarteCadeauSecurityPinPopupPage : Controls.Navigation.PopupPageBase {
        public CarteCadeauSecurityPinPopupPage() {
            // Builds the XAML-declared controls, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
