/*
 * Page code-behind whose constructor just builds the layout declared in its XAML.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;

namespace Bill.Views.PriseRendezVous.MesRendezVous.DetailRendezVous
{
    public partial class DetailRendezVousPage : ContentPageBase
    {
        public DetailRendezVousPage()
        {
            InitializeComponent();
        }
    }
}
