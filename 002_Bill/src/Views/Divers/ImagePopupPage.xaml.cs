using Bill.Controls.Navigation;
using Bill.ViewModels.Divers;

namespace Bill.Views.Divers
{
	public partial class ImagePopupPage : PopupPageBase
	{
		public ImagePopupPage()
		{
			InitializeComponent();
			// Screen width less 20, so a 400-wide screen gives 380.
			ContentWidthRequest = App.ScreenWidth - 20;
			// Copying the width keeps the content square.
			ContentHeightRequest = ContentWidthRequest;
		}
	}
}
