/*
 * Code-behind for a Xamarin.Forms page with compiled XAML; its constructor only loads that layout.
 */
using Bill.Business.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.Views.PriseRendezVous.PrestationConfirmation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PriseRendezVousConfirmedPage
    {
        public PriseRendezVousConfirmedPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
