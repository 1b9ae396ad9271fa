using Bill.Business.Services.BillBoxServices.Interfaces;
using Bill.Business.Utils;
using Bill.Views.Compte.Incitation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Grattage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GrattageListPage : Controls.Navigation.ContentPageBase
	{
	}
}
