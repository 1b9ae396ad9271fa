/*
 * Sets the header's image and subtitle from the bound tombola view model whenever the binding
 * context changes. The subtitle shows the earliest limit date among prizes with HadWon set and
 * HadTake unset.
 */
using System.Linq;
using Bill.Behaviors;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.Jeux.Tombola;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Parts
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

            // A context of any other type leaves the image and subtitle as they were.
            if(!(BindingContext is TombolaGameItemViewModel viewModel))
                return;

            HeaderImage.Source = ImageSource.FromFile("tombola_accueil_gagne");

            var prizes = viewModel.Prizes.Where(j => j.HadWon && !j.HadTake).ToList();

            if (!prizes.Any())
                return;

            // The earliest date is the nearest deadline: for prizes limited to 10 and 3 June, the
            // subtitle shows 3 June.
            var lastDate = prizes.Min(j => j.LimitDate);

            HeaderSubtitleText.Text = string.Format(TextResources.Tombola_JeuxListe_SousTitreGagnant, lastDate.ToFormattedDate(displayYear: true));
        }
    }
}
