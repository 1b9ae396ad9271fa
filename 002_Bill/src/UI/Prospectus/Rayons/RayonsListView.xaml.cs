/*
 * Code-behind for a compiled-XAML view derived from TabContentView; its constructor only loads the
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Prospectus.Rayons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RayonsListView : Bill.Controls.Navigation.TabContentView
    {
        public RayonsListView()
        {
            // Builds the controls declared in the paired XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
