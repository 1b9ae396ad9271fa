/*
 * Frame block with compiled XAML whose height comes from the shared HomeView.NormalBlockSize.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Data;
using Bill.Models.Home;
using Bill.UI.Home;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_LastTicket : Frame
    {
        public Home_LastTicket()
        {
            // Set before InitializeComponent, so a HeightRequest in the XAML would override it.
            HeightRequest = HomeView.NormalBlockSize;
            InitializeComponent();
        }
    }
}
