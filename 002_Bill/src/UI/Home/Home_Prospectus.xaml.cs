/*
 * Home view grid block whose height comes from HomeView.ProspectusBlockSize.
 */
using Xamarin.Forms;

namespace Bill.UI.Home
{
    public partial class Home_Prospectus : Grid
    {
        public Home_Prospectus()
        {
            // Set before InitializeComponent, so any height in the markup overrides it.
            HeightRequest = HomeView.ProspectusBlockSize;
            InitializeComponent();
        }
    }
}
