/*
 * Code-behind for a Xamarin.Forms page built on ContentPageBase; the assembly attribute compiles
 * all XAML in this assembly at build time.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.OnBoarding;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace Bill.Views.OnBoarding
{
    public partial class OnBoardingSelectMagasinView : ContentPageBase
    {
        public OnBoardingSelectMagasinView()
		{
			// Builds the controls declared in the page's XAML; they cannot be used before this
			// call.
			InitializeComponent();
		}
    }
}
