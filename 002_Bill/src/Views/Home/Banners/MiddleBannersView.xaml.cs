/*
 * Sizes the middle banner view so its height follows the screen width, giving a fixed shape.
 */
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Bill.Views.Home.Banners
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MiddleBannerView
    {
        public MiddleBannerView()
        {
            // For a screen 360 units wide, this requests a height of about 120 units.
            HeightRequest = App.ScreenWidth * 0.3333333432674408;
            InitializeComponent();
        }
    }
}
