/*
 * Code-behind for a compiled XAML page that derives from ContentPageBaseModal and only builds its
 * markup.
 */
using Bill.Behaviors;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Tickets.Facture
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FactureAddressFormView : ContentPageBaseModal
    {
        public FactureAddressFormView() : base(false, false)
        {
            // Creates the controls declared in the XAML, so nothing on this page can be used
            // before it runs.
            InitializeComponent();
        }
    }
}
