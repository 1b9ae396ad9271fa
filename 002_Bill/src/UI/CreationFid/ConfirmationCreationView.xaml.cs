/*
 * Code-behind that passes two false flags to its base page, then loads the compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CreationFid
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConfirmationCreationView
	{
		public ConfirmationCreationView() : base(false, false)
		{
			InitializeComponent();
		}
	}
}
