/*
 * Compiled-XAML Frame block given the same HomeView.NormalBlockSize height as Home_LastTicket.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Data;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_NewAvantages : Frame
    {
        public Home_NewAvantages()
        {
            // Any HeightRequest set in the XAML replaces this value.
            HeightRequest = HomeView.NormalBlockSize;
            InitializeComponent();
        }
    }
}
