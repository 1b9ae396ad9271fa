/*
 * Sizes a carousel view's height from screen width before its XAML loads.
 */
using Bill.Effects;
using Bill.Models.Bootstrap;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_BannersGame : Controls.Containers.CarouselViewControlExtended
    {
        public Home_BannersGame()
        {
            // A width of 360 gives a height of about 76.8, with no margin added.
            HeightRequest = App.ScreenWidth * 0.2133333f;

            InitializeComponent();
        }
    }
}
