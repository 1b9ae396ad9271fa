/*
 * Home view block frame sized to the shared normal block height.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_Rayons : Frame
    {
        public Home_Rayons()
        {
            // Set before InitializeComponent, so a HeightRequest set in the XAML would override
            // it.
            HeightRequest = HomeView.NormalBlockSize;
            InitializeComponent();        
        }
    }
}
