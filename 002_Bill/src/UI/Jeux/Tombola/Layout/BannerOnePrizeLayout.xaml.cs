/*
 * Shows or hides an overlay grid on a tombola banner based on the bound game's status, and
 * re-checks it whenever the binding context changes.
 */
using Bill.Models;
using Bill.Models.Jeux;
using Bill.UI.Jeux.Tombola;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Layout
{
	[XamlFilePath("UI/Jeux/Tombola/TombolaList/Layout/BannerOnePrizeLayout.xaml")]
	public partial class BannerOnePrizeLayout : Grid
	{
		public BannerOnePrizeLayout()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Any binding context that is not a TombolaGame, including null, leaves the overlay as
			// it was.
			if (!(BindingContext is TombolaGame tombolaGame))
			{
				return;
			}

			UpdateStateUI(tombolaGame, OpacityGrid);
		}

		internal static void UpdateStateUI(TombolaGame tombolaGame, Grid opacityGrid)
		{
			TombolaGame.TombolaState state = tombolaGame.Status;

			// Ended and Unreachable games show the overlay, and every other status hides it.
			if (state == TombolaGame.TombolaState.Ended || state == TombolaGame.TombolaState.Unreachable)
			{
				opacityGrid.IsVisible = true;
				return;
			}

			opacityGrid.IsVisible = false;
		}
	}
}
