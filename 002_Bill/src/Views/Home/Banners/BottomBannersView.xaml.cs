/*
 * Sizes the bottom banner view so its height follows the screen width, giving a fixed shape.
 */
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Bill.Views.Home.Banners
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomBannersView
    {
        public BottomBannersView()
        {
            // For a screen 360 units wide, this requests a height of about 156 units.
            HeightRequest = App.ScreenWidth * 0.4333333373069763;
            InitializeComponent();
        }
    }
}
