/*
 * Frame loaded from compiled XAML, whose height matches the home view's selection block size.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HomeView = Bill.UI.Home.HomeView;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarteCadeauView : Frame
    {
        public CarteCadeauView()
        {
            // Set before InitializeComponent, so a HeightRequest in the XAML would override it.
            HeightRequest = HomeView.MaSelectionBlockSize;
            InitializeComponent();
        }
    }
}
