/*
 * Code-behind for a compiled-XAML game cell derived from GameContainerControl; the constructor
 * only loads its markup.
 */
using Bill.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTombolaOnePrizeCell : Parts.GameContainerControl
    {
        public DefaultTombolaOnePrizeCell()
        {
            InitializeComponent();
        }
    }
}
