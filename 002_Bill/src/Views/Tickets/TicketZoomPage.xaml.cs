/*
 * Page code-behind: the constructor passes two false flags to its base, then loads its XAML.
 */
using Bill.Controls.Navigation;

namespace Bill.Views.Tickets
{
    public partial class TicketZoomPage : ContentPageBaseModal
    {
        public TicketZoomPage()
            : base(false, false)
        {
            InitializeComponent();
        }
    }
}
