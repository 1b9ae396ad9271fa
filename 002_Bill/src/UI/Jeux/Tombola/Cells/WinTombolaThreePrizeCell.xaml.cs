/*
 * Grid code-behind: its children and layout are declared in XAML and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    public partial class WinTombolaThreePrizeCell : Grid
    {
        public WinTombolaThreePrizeCell()
        {
            InitializeComponent();
        }
    }
}
