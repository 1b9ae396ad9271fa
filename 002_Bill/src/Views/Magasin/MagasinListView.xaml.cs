/*
 * Code-behind for MagasinListView, whose only logic is building the layout from its XAML, compiled
 * at build time.
 */
using Bill.Business.Resources;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinListView
    {
        public MagasinListView()
        {
            // Creates the controls declared in the XAML, so it must run before any of them are
            // touched.
            InitializeComponent();
        }
    }
}
