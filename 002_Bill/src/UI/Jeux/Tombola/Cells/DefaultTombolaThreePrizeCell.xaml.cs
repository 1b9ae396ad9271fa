/*
 * Code-behind for the three-prize tombola cell, a GameContainerControl whose content is defined in
 * and compiled from its XAML.
 */
using Bill.UI.Jeux.Tombola.Layout;
using Bill.UI.Jeux.Tombola.Parts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTombolaThreePrizeCell : GameContainerControl
    {
        public DefaultTombolaThreePrizeCell()
        {
           
            InitializeComponent();
        }
    }
}
