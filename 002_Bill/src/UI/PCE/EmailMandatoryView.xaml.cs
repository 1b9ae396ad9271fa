/*
 * Modal page whose layout and controls come entirely from its compiled XAML.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Data;

namespace Bill.UI.PCE
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmailMandatoryView : PageModal
	{
		public EmailMandatoryView() : base(false, false)
		{
			// Builds the XAML-defined controls; without it the page shows nothing.
			InitializeComponent();
		}
	}
}
