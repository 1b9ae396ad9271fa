/*
 * Sizes a home banner view's height from screen width, then applies a ten-unit bottom margin once
 * the XAML has loaded.
 */
using Bill.Controls.Containers;
using Bill.Models.Home;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_Banners : ContentView
    {
        private readonly Thickness _controlsMargins = new Thickness(0, 0, 0, 10);

        public Home_Banners()
        {
            // The margin is added to the height so the spacing does not shrink the banner. A width
            // of 360 gives about 156 + 10 = 166.
            HeightRequest = App.ScreenWidth * 0.4333333f + _controlsMargins.Bottom;

            InitializeComponent();

            Margin = _controlsMargins;
        }
    }
}
