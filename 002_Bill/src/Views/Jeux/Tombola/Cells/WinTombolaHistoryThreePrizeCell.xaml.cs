/*
 * Code-behind for a compiled-XAML history cell that is a Grid; its constructor only builds the
 * markup.
 */
using Bill.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinTombolaHistoryThreePrizeCell : Grid
    {
        public WinTombolaHistoryThreePrizeCell()
        {
            InitializeComponent();
        }
    }
}
