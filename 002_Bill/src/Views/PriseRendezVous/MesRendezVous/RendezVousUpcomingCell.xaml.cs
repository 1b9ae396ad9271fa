/*
 * Code-behind for a StackLayout whose content is declared in its paired XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PriseRendezVous.MesRendezVous
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RendezVousUpcomingCell : StackLayout
    {
        public RendezVousUpcomingCell()
        {
            // Builds the XAML-declared children; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
