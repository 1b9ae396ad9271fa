/*
 * Code-behind for a page whose XAML is compiled at build time; construction just loads that
 * markup.
 */
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Weko;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Weko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WekoPlayView : ContentPageBase
    {
        public WekoPlayView()
        {
            // Builds the XAML-declared controls; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
