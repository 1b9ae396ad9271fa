using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Controls.Navigation;

namespace Bill.Views.Magasin
{
    public partial class MagasinPage : Bill.Controls.Navigation.ContentPageBase
    {
        /// <summary>
        /// Page markup lives in the paired XAML; no view model is bound here.
        /// </summary>
        public MagasinPage()
        {
            // Must run first so named XAML elements exist before use.
            InitializeComponent();
        }

    }
}
