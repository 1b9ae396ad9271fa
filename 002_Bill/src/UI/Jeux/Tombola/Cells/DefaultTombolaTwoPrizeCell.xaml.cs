/*
 * Code-behind for the two-prize tombola cell; the constructor only loads the compiled XAML that
 * defines its content.
 */
using Bill.UI.Jeux.Tombola.Layout;
using Bill.UI.Jeux.Tombola.Parts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTombolaTwoPrizeCell : GameContainerControl
    {
        public DefaultTombolaTwoPrizeCell()
        {
           
            InitializeComponent();
        }
    }
}
