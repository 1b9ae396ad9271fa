/*
 * Builds the page from its compiled XAML, then sizes the banner image to a third of the screen
 * width.
 */
using Bill.Controls.Navigation;
using Bill.Core.Managers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantagesHomeView : ContentPageBase
    {
        public AvantagesHomeView()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates BannerImage; a screen width of 360
            // gives a height request of 120.
            BannerImage.HeightRequest = App.ScreenWidth * (1f / 3f);
        }
    }
}
