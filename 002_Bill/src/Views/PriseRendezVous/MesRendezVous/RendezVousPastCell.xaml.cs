/*
 * Code-behind for a StackLayout whose child views are declared in its XAML file, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PriseRendezVous.MesRendezVous
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RendezVousPastCell : StackLayout
    {
        public RendezVousPastCell()
        {
            // Builds the XAML-declared children, so named elements are usable only after this
            // call.
            InitializeComponent();
        }
    }
}
