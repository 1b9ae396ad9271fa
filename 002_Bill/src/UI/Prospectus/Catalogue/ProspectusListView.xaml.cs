using Bill.Controls.Navigation;
using Bill.Core.Ultilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Prospectus.Catalogue;

// Learn more about making custom code visible in the Xamarin.Forms previewer
// by visiting https://aka.ms/xamarinforms-previewer
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProspectusListView : TabContentView
{
    public ProspectusListView()
    {
        // Loads the XAML; item taps reach ProspectusTappedCommand through the root element's
        // x:Name reference.
        InitializeComponent();
    }
}
