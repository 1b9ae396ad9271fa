/*
 * Code-behind for a popup page derived from PopupPageBase, whose layout is defined in compiled
 * XAML.
 */
using Bill.ViewModels.Home.HomeNews;

using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.HomeNews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPopup : Controls.Navigation.PopupPageBase
    {
        public NewsPopup()
        {
            // Builds the page from its XAML, so named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
