/*
 * Sizes the middle banner grid to about one third of the screen width before loading its XAML
 * layout, so a 360-wide screen gives roughly 120 high.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home.Banners
{
	public partial class Home_MiddleBanner : Grid
	{
		public Home_MiddleBanner() 
		{
			this.HeightRequest = App.ScreenWidth * 0.3333333432674408;
			this.InitializeComponent();
		}
	}
}
