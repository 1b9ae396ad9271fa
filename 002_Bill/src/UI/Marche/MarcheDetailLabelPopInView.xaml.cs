/*
 * Code-behind for a PopupPageBase page whose XAML is compiled at build time; constructing it only
 * loads the layout that the XAML defines.
 */
using Xamarin.Forms;

namespace Bill.UI.Marche
{
    using Xamarin.Forms.Xaml;
    using FFImageLoading.Forms;
    using Bill.Controls.Navigation;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcheDetailLabelPopInView : PopupPageBase
    {
        public MarcheDetailLabelPopInView()
        {
            InitializeComponent();
        }
    }
}
