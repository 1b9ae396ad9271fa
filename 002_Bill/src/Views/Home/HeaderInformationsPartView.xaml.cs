/*
 * Partial view whose constructor loads its layout from XAML compiled at build time.
 */
using Bill.ViewModels.Home;
using Bill.Views.Magasin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderInformationsPart
    {
        public HeaderInformationsPart()
        {
            // Builds the XAML-declared children; they are unavailable until this runs.
            InitializeComponent();
        }
    }
}
