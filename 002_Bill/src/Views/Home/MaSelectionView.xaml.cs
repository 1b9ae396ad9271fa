/*
 * Compiled XAML Frame whose height request comes from HomeView's shared block size constant.
 */
using Bill.Business.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HomeView = Bill.UI.Home.HomeView;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaSelectionView : Frame
    {
        public MaSelectionView()
        {
            // Assigned before InitializeComponent, so any HeightRequest set in the markup would
            // replace it.
            HeightRequest = HomeView.MaSelectionBlockSize;
            InitializeComponent();
        }              
    }
}
