/*
 * Code-behind for a Xamarin.Forms page, built on ContentPageBase, that only loads its XAML-defined
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;
using Bill.ViewModels.PriseRendezVous.CategoriesPrestations;
using Bill.Controls.Navigation;

namespace Bill.Views.PriseRendezVous.PrestationsCategories
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrestationsCategoriesPage : ContentPageBase
    {
        public PrestationsCategoriesPage()
        {
            // Builds the controls from the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
