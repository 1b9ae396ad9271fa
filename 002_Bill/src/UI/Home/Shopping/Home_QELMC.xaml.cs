/*
 * Content view whose height comes from the shared HomeView.QELMC_BlockSize before its XAML layout
 * loads.
 */
using Bill.Data;
using Bill.Models.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home.Shopping
{
    [XamlFilePath("UI/Home/Shopping/Home_QELMC.xaml")]
    public partial class Home_QELMC: ContentView
    {
        public Home_QELMC()
        {
            // Set first, so any height the XAML sets would replace it.
            HeightRequest = HomeView.QELMC_BlockSize;
            InitializeComponent ();
        }
    }
}
