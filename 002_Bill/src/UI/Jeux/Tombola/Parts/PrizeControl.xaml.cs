/*
 * Grid whose medal image is chosen from the bound Prize's Rang each time its binding context
 * changes.
 */
using Bill.Models.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrizeControl : Grid
    {
        public PrizeControl()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var prize = BindingContext as Prize;
            // A null or non-Prize context leaves the previous image in place.
            if (prize == null)
                return;

            // Rang 3 gives the source "tombola_accueil_fagnonLot3".
            ImageMedal.Source = $"tombola_accueil_fagnonLot{prize.Rang}";
        }
    }
}
