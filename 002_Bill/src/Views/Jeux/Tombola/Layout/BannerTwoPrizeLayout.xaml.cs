/*
 * Grid layout that refreshes its state UI when its binding context becomes a tombola game item
 * view model, passing it and OpacityGrid to BannerOnePrizeLayout.UpdateStateUI.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Layout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerTwoPrizeLayout : Grid
    {
        public BannerTwoPrizeLayout()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null or other-typed context leaves the UI unchanged.
            if (!(BindingContext is ViewModels.Jeux.Tombola.TombolaGameItemViewModel tombolaGameItemViewModel))
                return;

            BannerOnePrizeLayout.UpdateStateUI(tombolaGameItemViewModel, OpacityGrid);
        }
    }
}
