/*
 * Code-behind for a compiled XAML page whose only work is building the layout declared in its
 * XAML.
 */
using Bill.ViewModels.PriseRendezVous.MesRendezVous;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PriseRendezVous.MesRendezVous
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MesRendezVousPage : Bill.Controls.Navigation.ContentPageBase
    {
        public MesRendezVousPage()
        {
            // Elements named in the XAML stay null until this call creates them.
            InitializeComponent();
        }
    }
}
