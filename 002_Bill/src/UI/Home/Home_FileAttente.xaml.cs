/*
 * A Xamarin.Forms frame that loads its layout from XAML and requests a fixed 240-unit height.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Bill.Data.TextResources;

namespace Bill.UI.Home
{
    [XamlFilePath("UI/Home/Home_FileAttente.xaml")]
    public partial class Home_FileAttente : Frame
    {
        public Home_FileAttente()
        {
            // Set before InitializeComponent, so any HeightRequest set in the XAML replaces this
            // value.
            HeightRequest = 240;
            InitializeComponent();
        }
    }
}
