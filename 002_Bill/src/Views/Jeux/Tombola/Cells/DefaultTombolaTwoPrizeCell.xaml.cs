/*
 * Cell view whose XAML is compiled at build time; it derives from GameContainerControl and adds no
 * logic beyond loading that layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTombolaTwoPrizeCell : Bill.Views.Jeux.Tombola.Parts.GameContainerControl
    {
        public DefaultTombolaTwoPrizeCell()
        {
            // Builds the XAML-declared child elements; without this call the cell would have no
            // content.
            InitializeComponent();
        }
    }
}
