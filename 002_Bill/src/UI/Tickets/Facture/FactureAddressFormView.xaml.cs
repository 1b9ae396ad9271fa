/*
 * Defines a modal page whose content comes entirely from its paired XAML, loaded at construction.
 */
using Bill.Controls.Navigation;
using Bill.Data;
using Xamarin.Forms;


namespace Bill.UI.Tickets.Facture
{
    public partial class FactureAddressFormView : ContentPageBaseModal
    {
        public FactureAddressFormView() : base(false, false)
        {
            InitializeComponent();
        }
    }
}
