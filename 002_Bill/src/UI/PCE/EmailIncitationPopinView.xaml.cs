/*
 * Code-behind for a popup page deriving from PopupPageBase, with its layout defined in XAML.
 */
namespace Bill.UI.PCE
{
    using Bill.Controls.Navigation;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlFilePath("UI/PCE/EmailIncitationPopinView.xaml")]
    public partial class EmailIncitationPopinView : PopupPageBase
    {
        public EmailIncitationPopinView()
        {
            // Loads the XAML-defined layout; without this call the page shows nothing.
            this.InitializeComponent();
        }
    }
}
