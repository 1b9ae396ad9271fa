/*
 * Xamarin.Forms page whose whole layout is defined in XAML compiled at build time, adding no
 * logic.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.Magasin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SiteEnseigneListPage : ContentPageBase
{
    public SiteEnseigneListPage()
    {
        // Builds the XAML-defined elements; named elements stay null until this call runs.
        InitializeComponent();
    }
}
