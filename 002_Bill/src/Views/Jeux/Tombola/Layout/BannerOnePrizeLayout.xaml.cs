using static Bill.Business.Models.Jeux.TombolaGame;
using Bill.ViewModels.Jeux.Tombola;
using Bill.ViewModels.Jeux.Tombola.Result;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Layout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerOnePrizeLayout : Grid
    {
        public BannerOnePrizeLayout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the overlay each time the card is rebound, because recycled list cells get a
        /// new item this way.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Binding contexts of any other type leave the overlay in whatever visibility it had
            // before.
            if (BindingContext is TombolaGameItemViewModel tombolaItemViewModel)
            {
                UpdateStateUI(tombolaItemViewModel, OpacityGrid);
            }
        }

        /// <summary>
        /// Shows the translucent white overlay only once the raffle is over (result revealed, or
        /// drawn without a played ticket), and hides it for every other state. The overlay is
        /// input-transparent, so taps still reach the card beneath it.
        /// </summary>
        internal static void UpdateStateUI(TombolaGameItemViewModel tombolaItemViewModel, Grid opacityGrid)
        {
            TombolaState state = tombolaItemViewModel.Status;
            switch (state)
            {
                case TombolaState.FiniResultatDecouvert:
                case TombolaState.FiniNonJouer:
                    {
                        opacityGrid.IsVisible = true;

                        break;
                    }
                default:
                    {
                        opacityGrid.IsVisible = false;

                        break;
                    }
            }
        }
    }
}
