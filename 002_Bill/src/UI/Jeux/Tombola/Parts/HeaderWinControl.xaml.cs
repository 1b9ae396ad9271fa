/*
 * Fills the Grid header when its binding context is a TombolaGame: it sets the winning image, then
 * writes a subtitle showing the earliest limit date among prizes flagged HadWon but not HadTake.
 */
using System.Linq;
using Bill.Utils.Extensions;
using Bill.Models.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Data;

namespace Bill.UI.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderWinControl : Grid
    {
        public HeaderWinControl()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other binding context, including null, leaves the header unchanged.
            if (!(BindingContext is TombolaGame vm)) return;

            HeaderImage.Source = ImageSource.FromFile("tombola_accueil_gagne");

            var lotsGagnes = vm.Prizes.Where(j => j.HadWon && !j.HadTake).ToList();
            // With no such prizes, the image is still set but the subtitle keeps its XAML text.
            if (!lotsGagnes.Any()) return;

            // Min picks the soonest deadline: limit dates on the 12th and the 5th show the 5th.
            var newLimitDate = lotsGagnes.Min(j => j.LimitDate);
            HeaderSubtitleText.Text = string.Format(TextResources.Tombola_JeuxListe_SousTitreGagnant,
                                                    newLimitDate.ToFormattedDate(true, true));
        }
    }
}
