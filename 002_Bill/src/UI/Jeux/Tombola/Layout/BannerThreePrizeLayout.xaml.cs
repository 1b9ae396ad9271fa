/*
 * Code-behind for a grid that, once bound to a TombolaGame, shows a label for more than three
 * prizes and hands the game and OpacityGrid to BannerOnePrizeLayout.UpdateStateUI.
 */
using Bill.Models.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Layout
{
    [XamlFilePath("UI/Jeux/Tombola/TombolaList/Layout/BannerThreePrizeLayout.xaml")]
    public partial class BannerThreePrizeLayout : Grid
    {
        public BannerThreePrizeLayout()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            TombolaGame game = BindingContext as TombolaGame;
            // A null or non-TombolaGame context leaves both controls as they were.
            if (game == null)
                return;
            // Four prizes show the label; three or fewer hide it.
            MorePrizeLabel.IsVisible = game.Prizes.Count > 3;
            BannerOnePrizeLayout.UpdateStateUI((TombolaGame)BindingContext, OpacityGrid);
        }
    }
}
