/*
 * Code-behind for a StackLayout whose content is declared in XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.SAV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DossierCell : StackLayout
    {
        public DossierCell()
        {
            // Builds the child views declared in the XAML markup.
            InitializeComponent();
        }
    }
}
