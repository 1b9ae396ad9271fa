/*
 * A Xamarin.Forms frame for the home screen's selection block, sized to the standard home block
 * height.
 */
using Bill.AttachedProperties;
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_MaSelection : Frame
    {
        public Home_MaSelection()
        {
            // Set before InitializeComponent, so any HeightRequest in the XAML would replace this
            // default.
            HeightRequest = HomeView.NormalBlockSize;
            InitializeComponent();
        }
    }
}
