/*
 * Shows one prize, choosing its medal image from the bound prize item's rank whenever the binding
 * context changes.
 */
using Bill.ViewModels.Jeux.Tombola.Result;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Tombola.Parts
{
    public partial class PrizeControl : Grid
    {
        public PrizeControl()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A context of any other type, or null, keeps the previous image; rank 2 loads the
            // image named with the suffix Lot2.
            if (BindingContext is PrizeItemViewModel viewModel)
                ImageMedal.Source = ($"tombola_accueil_fagnonLot{viewModel.Rang}");
        }
    }
}
