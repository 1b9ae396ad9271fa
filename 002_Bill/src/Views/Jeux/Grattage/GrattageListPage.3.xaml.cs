using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Grattage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Grattage
{
	using Color = Xamarin.Forms.Color;
	public partial class GrattageListPage : ContentPageBase
	{
		/// <summary>
		/// Page for the shop's scratch-card list; its layout is defined in the matching XAML.
		/// </summary>
		public GrattageListPage()
		{
			// Builds the page from its XAML here instead of through a generated
			// InitializeComponent call.
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(GrattageListPage));
		} 
	}
}
