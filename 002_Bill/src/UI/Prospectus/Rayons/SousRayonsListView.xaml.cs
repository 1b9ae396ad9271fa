/*
 * Tab content view whose layout comes entirely from its XAML markup.
 */
using Xamarin.Forms;

namespace Bill.UI.Prospectus.Rayons {
    public partial class SousRayonsListView : Controls.Navigation.TabContentView {
        public SousRayonsListView() {
            // Builds the XAML-declared controls, which don't exist before this call.
            InitializeComponent();
        }
    }
}
