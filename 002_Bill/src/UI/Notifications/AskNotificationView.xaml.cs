/*
 * Code-behind for a PopupPageBase page whose XAML is compiled at build time.
 */
using Bill.Controls.Navigation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Notifications
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AskNotificationView : PopupPageBase
	{
		/// <summary>
		/// InitializeComponent builds the XAML-declared content into this page.
		/// </summary>
		public AskNotificationView() => InitializeComponent();
	}
}
