/*
 * Code-behind for a popup page whose layout comes from compiled XAML, adding no behavior of its
 * own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home.HomeNews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPopup : Bill.Controls.Navigation.PopupPageBase
    {
        public NewsPopup()
        {
            // Builds the XAML-defined controls, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
