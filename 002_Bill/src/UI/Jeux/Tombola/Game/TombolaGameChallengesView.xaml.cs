/*
 * Code-behind for a Grid-based Xamarin.Forms view whose content is defined in compiled XAML.
 */
using Bill.Data;
using Bill.Models.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaGameChallengesView : Grid
    {
        public TombolaGameChallengesView()
        {
            // Builds the XAML-declared children, so named elements stay null until this has run.
            InitializeComponent();
        }
    }
}
