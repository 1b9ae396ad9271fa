/*
 * Grid banner that, once bound to a tombola game item view model, shows an extra-prizes label
 * beyond three prizes and reuses the one-prize layout's shared state styling on its opacity grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Layout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerThreePrizeLayout : Grid
    {
        public BannerThreePrizeLayout()
        {
            InitializeComponent();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other binding context, null included, leaves the UI unchanged.
            if (!(this.BindingContext is ViewModels.Jeux.Tombola.TombolaGameItemViewModel viewModel))
                return;

            // Four prizes show the label; three or fewer hide it.
            this.MorePrizeLabel.IsVisible = viewModel.Prizes.Count > 3;
            BannerOnePrizeLayout.UpdateStateUI((ViewModels.Jeux.Tombola.TombolaGameItemViewModel)this.BindingContext, OpacityGrid);
        }
    }
}
