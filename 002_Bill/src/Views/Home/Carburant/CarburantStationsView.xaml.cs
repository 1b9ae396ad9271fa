/*
 * StackLayout code-behind whose child views are declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.Carburant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarburantStationsView : StackLayout
    {
        public CarburantStationsView()
        {
            // Builds the XAML-declared children; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
