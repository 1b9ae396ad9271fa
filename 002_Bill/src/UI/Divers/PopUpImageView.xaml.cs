/*
 * Code-behind for a popup page derived from PopupPageBase, whose constructor only builds the
 * layout declared in its XAML.
 */
using Bill.Controls.Navigation;
using Bill.Services;
using Bill.Services.Statistics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Divers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopUpImageView : PopupPageBase
    {
        public PopUpImageView()
        {
            InitializeComponent();
        }
    }
}
