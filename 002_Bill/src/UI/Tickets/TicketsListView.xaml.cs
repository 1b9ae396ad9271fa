/*
 * Code-behind for a Xamarin.Forms page whose constructor only builds its XAML-declared controls.
 */
using System.Reactive.Linq;

using Bill.Controls.Navigation;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketsListView : ContentPageBase
    {
        public TicketsListView ()
        {
            InitializeComponent ();
        }
    }
}
