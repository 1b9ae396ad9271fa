/*
 * Code-behind for a page built on ContentPageBase, whose XAML layout is compiled at build time and
 * loaded by its constructor.
 */
using Bill.Business.Models.Magasin;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.GoogleMaps.Bindings;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin.Concept
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConceptPage : ContentPageBase
    {
        public ConceptPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
