/*
 * Code-behind for a popup page whose constructor only loads its compiled XAML markup, with no
 * logic of its own here.
 */
using Bill.Controls.Navigation;
using Bill.Data; 
using Xamarin.Forms; 
using Xamarin.Forms.Xaml; 

namespace Bill.UI.LuckyCart
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LuckyCartEmailConfirmationPopinView : PopupPageBase
    {
        public LuckyCartEmailConfirmationPopinView()
        {
            InitializeComponent();
        }
	}
}
