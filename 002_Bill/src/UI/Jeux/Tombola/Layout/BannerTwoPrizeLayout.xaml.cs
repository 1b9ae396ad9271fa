/*
 * Two-prize banner grid that refreshes its state display whenever its binding context becomes a
 * TombolaGame.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Layout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerTwoPrizeLayout : Grid
    {
        public BannerTwoPrizeLayout( )
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null or non-TombolaGame context skips the update.
            if (!(BindingContext is Bill.Models.Jeux.TombolaGame game)) { return; }

            // Reuses BannerOnePrizeLayout's state logic, applied to this layout's OpacityGrid.
            BannerOnePrizeLayout.UpdateStateUI(game, OpacityGrid);
        }
    }
}
