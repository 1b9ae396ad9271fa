/*
 * A Grid view built entirely from its paired XAML markup when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    public partial class WinTombolaOnePrizeCell : Grid
    {
        public WinTombolaOnePrizeCell()
        {
            InitializeComponent();
        }
    }
}
