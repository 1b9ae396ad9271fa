/*
 * Code-behind for a ContentPageBase page whose XAML is compiled at build time and loaded when the
 * page is constructed.
 */
using Xamarin.Forms;

using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;
using Bill.Controls;

namespace Bill.Views.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketsTabsPage : ContentPageBase
    {
        public TicketsTabsPage()
        {
            // Builds the page from its compiled XAML; members it declares are unset until this
            // runs.
            InitializeComponent();
        }
    }
}
