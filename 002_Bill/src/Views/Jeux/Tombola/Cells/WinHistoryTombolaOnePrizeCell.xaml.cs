/*
 * Code-behind for a compiled-XAML cell that is itself a Grid; the constructor only loads markup.
 */
using Bill.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinHistoryTombolaOnePrizeCell : Grid
    {
        public WinHistoryTombolaOnePrizeCell()
        {
            InitializeComponent();
        }
    }
}
