/*
 * Sizes the top banner carousel from the screen width, then builds its XAML-defined content.
 */
using Bill.Controls.Containers;
using Xamarin.Forms;

namespace Bill.Views.Home.Banners
{
    public partial class TopBannersView : CarouselViewControlExtended
    {
        public TopBannersView()
        {
            // Height scales with screen width, so a 375-wide screen gives a height of about 80.
            HeightRequest = App.ScreenWidth * 0.2133333384990692;
            InitializeComponent();
        }
    }
}
