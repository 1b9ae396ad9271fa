/*
 * A Grid view whose layout comes from its XAML; constructing it only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    public partial class WinTombolaHistoryTwoPrizeCell : Grid
    {
        public WinTombolaHistoryTwoPrizeCell()
        {
            InitializeComponent();
        }
    }
}
