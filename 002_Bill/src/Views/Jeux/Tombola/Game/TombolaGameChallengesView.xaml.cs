/*
 * Code-behind for a Grid-based view whose layout is declared in XAML compiled at build time.
 */
using Bill.ViewModels.Jeux.Tombola.Game;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;

namespace Bill.Views.Jeux.Tombola.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaGameChallengesView : Grid
    {
        public TombolaGameChallengesView()
        {
            // Loads the elements declared in the XAML; without this call the grid shows no
            // content.
            InitializeComponent();
        }
    }
}
