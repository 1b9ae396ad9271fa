/*
 * Page whose constructor only builds its XAML-declared controls, inheriting ContentPageBase
 * behavior.
 */
using Bill.Controls.Navigation;

namespace Bill.Views.Compte.Cagnotte
{
    public partial class CagnottePage : ContentPageBase
    {
        public CagnottePage()
        {
            InitializeComponent();
        }
    }
}
