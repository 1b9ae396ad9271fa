/*
 * Code-behind for a Xamarin.Forms view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WekoPlayView
    {
        public WekoPlayView()
        {
            // Builds the XAML-declared elements; they don't exist before this call.
            InitializeComponent();
        }
    }
}
