/*
 * Code-behind page deriving from ContentPageBase; it only loads its XAML-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Weko;
using Bill.Views.Jeux.Weko.Parts;

namespace Bill.Views.Jeux.Weko
{
    public partial class WekoResultView : ContentPageBase
    {
        public WekoResultView()
        {
            // Skipping this leaves the XAML-declared controls uncreated.
            InitializeComponent();
        }
    }
}
