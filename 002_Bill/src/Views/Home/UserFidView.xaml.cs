/*
 * Home-screen block that loads its XAML layout and takes the home view's normal block height.
 */
using Bill.Business.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HomeView = Bill.UI.Home.HomeView;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserFidView : ContentView
    {
        public UserFidView()
        {
            InitializeComponent();

            // Set after InitializeComponent, so it overrides any height the XAML sets.
            this.HeightRequest = HomeView.NormalBlockSize;
        }
    }
}
