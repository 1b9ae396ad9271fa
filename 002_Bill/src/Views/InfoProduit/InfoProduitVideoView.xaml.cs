/*
 * A StackLayout whose children are declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.InfoProduit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoProduitVideoView : StackLayout
    {
        public InfoProduitVideoView()
        {
            // Builds the XAML-declared children into this layout.
            InitializeComponent();
        }
    }
}
