/*
 * Grid built from its XAML markup whose size-change handler keeps MagasinLabel at most two thirds
 * as wide as GridMagasin.
 */
using System;

using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketCell : Grid
    {
         public TicketCell()
        {
            InitializeComponent();
        }

        private void LabelMagasinSizeChanged(object sender, EventArgs e)
        {
            // With GridMagasin 300 wide, a 250-wide label exceeds 198, so its width request drops
            // to 198.
            if (MagasinLabel.Width > GridMagasin.Width * 0.66)
                MagasinLabel.WidthRequest = GridMagasin.Width * 0.66;
        }
    }
}
