/*
 * Code-behind for a StackLayout whose XAML is compiled at build time and loaded when constructed.
 */
using Bill.ViewModels.SAV.DetailDossier;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.SAV.DetailDossier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DossierStepCell : StackLayout
    {
        public DossierStepCell()
        {
            // Creates the child views declared in the XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
