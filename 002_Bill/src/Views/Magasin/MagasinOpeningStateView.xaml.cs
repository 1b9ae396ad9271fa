/*
 * Code-behind for MagasinOpeningStateView, whose only logic is building the layout from its XAML,
 * compiled at build time.
 */
using Bill.ViewModels.Magasin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinOpeningStateView
    {
        public MagasinOpeningStateView()
        {
            // Creates the controls declared in the XAML, so it must run before any of them are
            // touched.
            InitializeComponent();
        }
    }
}
