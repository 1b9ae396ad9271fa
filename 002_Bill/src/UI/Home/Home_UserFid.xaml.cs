/*
 * Grid built from compiled XAML, sized to HomeView.MonCompteFidBlockSize before its markup loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_UserFid : Grid
    {
        public Home_UserFid()
        {
            // Set first, so any HeightRequest in the XAML would override it.
            this.HeightRequest = HomeView.MonCompteFidBlockSize;
            InitializeComponent();
        }
    }
}
