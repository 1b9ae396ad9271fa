using Bill.Constant;
using Bill.Controls.Navigation;
using Bill.Models.Rm.Navigations;
using Bill.Services;
using Bill.Services.Builders;
using Bill.Services.HttpServices.Fidelite;
using Bill.Services.NavigationServices;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaCarte
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FidelityCardPage : ContentPageBase
	{
		public FidelityCardPage()
        {
			// Builds the XAML tree, whose compiled bindings expect a FidelityCardViewModel as
			// BindingContext.
			InitializeComponent();
        }
    }
}
