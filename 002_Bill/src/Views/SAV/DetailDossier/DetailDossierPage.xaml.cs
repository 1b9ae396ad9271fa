/*
 * Code-behind for a page derived from ContentPageBase; its constructor only loads the compiled
 * XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.SAV.DetailDossier;
using Bill.Core.Collections;

namespace Bill.Views.SAV.DetailDossier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailDossierPage : Controls.Navigation.ContentPageBase
    {
        public DetailDossierPage() : base()
        {
            // Builds the XAML-declared controls, so named elements stay null until this runs.
            InitializeComponent();
        }
    }

}
