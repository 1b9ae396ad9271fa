/*
 * Code-behind for a StackLayout whose children come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinOpeningStateView :  StackLayout
    {
        public MagasinOpeningStateView()
        {
            // Creates the XAML-declared child views; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
