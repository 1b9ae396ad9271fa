/*
 * Xamarin.Forms content view whose height comes from a block size constant on the home view, set
 * before its compiled XAML layout loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;
using Bill.ViewModels.Home;
using HomeView = Bill.UI.Home.HomeView;

namespace Bill.Views.Home.Shopping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QELMCView : ContentView
    {
        public QELMCView()
        {
            // Assigned before InitializeComponent, so a HeightRequest set in the XAML would
            // replace this value.
            HeightRequest = HomeView.QELMC_BlockSize;
            InitializeComponent();
        }
    }
}
