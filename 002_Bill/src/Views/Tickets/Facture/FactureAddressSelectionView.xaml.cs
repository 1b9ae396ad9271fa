/*
 * Code-behind for a page whose XAML is compiled at build time; the constructor only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Business.Resources;

namespace Bill.Views.Tickets.Facture
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FactureAddressSelectionView : Bill.Controls.Navigation.ContentPageBase
    {
        public FactureAddressSelectionView()
        {
            // Builds the controls declared in the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
