/*
 * Sizes the bottom banner to about 0.433 of the screen width before loading its XAML layout, so a
 * 360-wide screen gives roughly 156 high.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home.Banners
{
	public partial class Home_BottomBanners :ContentView
	{
		public Home_BottomBanners() 
		{
			this.HeightRequest = App.ScreenWidth * 0.4333333373069763;
			this.InitializeComponent();
		}
	}
}
