/*
 * Home view frame block that uses the shared normal block height.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_HoraireExceptionelle : Frame
    {
        public Home_HoraireExceptionelle()
        {
            // Set before InitializeComponent, so a HeightRequest in the XAML would override it.
            HeightRequest = HomeView.NormalBlockSize;

            InitializeComponent();
        }
    }
}
