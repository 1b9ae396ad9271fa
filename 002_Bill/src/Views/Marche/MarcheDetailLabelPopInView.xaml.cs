/*
 * Code-behind for a popup page whose constructor chains to the base popup class and then builds
 * its XAML-declared layout.
 */
using Bill.ViewModels.Marche;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.Views.Marche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcheDetailLabelPopInView : Controls.Navigation.PopupPageBase
    {
        public MarcheDetailLabelPopInView()
            : base()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
