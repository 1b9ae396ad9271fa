/*
 * Code-behind for a compiled XAML page whose layout comes entirely from its markup, adding nothing
 * beyond construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.Internals;

using Bill.Controls.Navigation;
using Bill.UI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Bill.UI.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketsHistoriqueView : ContentPageBase
    {
        public TicketsHistoriqueView()
        {
            // Builds the controls declared in the XAML, so any named element stays null until this
            // call returns.
            InitializeComponent();
        }
    }
}
