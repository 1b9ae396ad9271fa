/*
 * Code-behind for a Frame whose content comes from XAML compiled at build time.
 */
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HoraireExceptionelleView : Frame
{
    public HoraireExceptionelleView()
    {
        // Builds the XAML-defined children; without this call the frame stays empty.
        InitializeComponent();
    }
}
