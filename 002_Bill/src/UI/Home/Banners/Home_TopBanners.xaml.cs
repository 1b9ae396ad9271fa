/*
 * Home-screen banner carousel whose height scales with screen width.
 */
using Bill.Controls.Containers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AttachedProperty = Bill.AttachedProperties.AccessibilityProperty;

namespace Bill.UI.Home.Banners
{
    public partial class Home_TopBanners : CarouselViewControlExtended
    {
        public Home_TopBanners()
        {
            // Height is about 21.3% of screen width; a 375-wide screen gives a height of 80.
            HeightRequest = App.ScreenWidth * 0.2133333384990692;
            InitializeComponent();
        }
    }
}
