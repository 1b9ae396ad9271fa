/*
 * Code-behind for a compiled-XAML Frame with a fixed requested height.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_ScanAchat : Frame
    {
        public Home_ScanAchat()
        {
            // Set before InitializeComponent, so a HeightRequest set in the XAML would override
            // it.
            HeightRequest = 240;
            InitializeComponent();
        }
    }
}
