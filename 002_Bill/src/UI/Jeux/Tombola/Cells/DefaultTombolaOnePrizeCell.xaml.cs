/*
 * Code-behind for a single-prize tombola cell built on GameContainerControl; its content and
 * bindings come from the compiled XAML.
 */
using Bill.Models.Jeux;
using Bill.UI.Jeux.Tombola.Layout;
using Bill.UI.Jeux.Tombola.Parts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTombolaOnePrizeCell : GameContainerControl
    {
        public DefaultTombolaOnePrizeCell()
        {
           
            InitializeComponent();
        }
    }
}
