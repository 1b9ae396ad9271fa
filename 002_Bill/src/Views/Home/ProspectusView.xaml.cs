/*
 * A XAML-compiled Xamarin.Forms frame whose requested height comes from the home view's prospectus
 * block size.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HomeView = Bill.UI.Home.HomeView;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProspectusView : Frame
    {
        public ProspectusView()
        {
            // Set before InitializeComponent, so any HeightRequest in the XAML would override it.
            HeightRequest = HomeView.ProspectusBlockSize;
            InitializeComponent();
        }
    }
}
