/*
 * Loads the page from compiled XAML, then sizes its banner image from the screen width.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantagesHomePage
    {
        public AvantagesHomePage()
        {
            InitializeComponent();

            // Banner height is a third of the screen width (360 gives 120); BannerImage exists
            // only after InitializeComponent.
            BannerImage.HeightRequest = App.ScreenWidth * 0.3333333f;
        }
    }
}
