/*
 * Scrollable view whose content comes from compiled XAML markup; it adds no behaviour of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PriseRendezVous.PrestationDateAndTimeSelection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrestationDateChoiceTab : ScrollView
    {
        public PrestationDateChoiceTab()
        {
            // Builds the XAML-declared children, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
