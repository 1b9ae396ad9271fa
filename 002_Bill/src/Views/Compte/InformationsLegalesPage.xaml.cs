/*
 * Code-behind for a page whose layout is compiled from XAML; its constructor only loads that
 * markup.
 */
using Bill.Business.Resources;
using Bill.Controls.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.Views.Compte
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationsLegalesPage
    {
        public InformationsLegalesPage()
        {
            // Builds the XAML-defined controls; fields for named elements stay null until this
            // call runs.
            InitializeComponent();
        }

    }
}
