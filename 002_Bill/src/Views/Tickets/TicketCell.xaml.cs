/*
 * Code-behind for a Grid cell built from compiled XAML that limits MagasinLabel's width whenever
 * its size changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketCell : Grid
    {
        public TicketCell()
        {
            InitializeComponent();
        }

        void LabelMagasinSizeChanged(object sender, System.EventArgs e)
        {
            // Caps the label at two thirds of GridMagasin's width: a 300-wide grid limits it to
            // 198.
            if(MagasinLabel.Width > GridMagasin.Width * 0.66)
            {
                MagasinLabel.WidthRequest= GridMagasin.Width * 0.66;
            }
        }
    }
}
