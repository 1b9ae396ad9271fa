/*
 * Defines a Xamarin.Forms page whose layout comes from its XAML, compiled at build time.
 */
namespace Bill.UI.Tickets.Facture
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FactureAddressSelectionView : Controls.Navigation.ContentPageBase
    {
        public FactureAddressSelectionView()
        {
            // Builds the XAML-declared controls, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
