/*
 * A Grid whose content is declared in XAML; the constructor only loads and attaches it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    public partial class WinTombolaTwoPrizeCell : Grid
    {
        public WinTombolaTwoPrizeCell()
        {
            InitializeComponent();
        }
    }
}
