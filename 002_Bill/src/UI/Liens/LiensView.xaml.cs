/*
 * Code-behind for a modal page whose layout is defined in its XAML markup.
 */
using Bill.Controls.Navigation;
using Bill.Business.Resources;
using Bill.Business.Models.Partenaire;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Liens
{
    public partial class LiensView : PageModal
    {
        public LiensView() : base(false, false)
        {
            // Builds the XAML-defined elements, so named controls stay null until this call has
            // run.
            InitializeComponent();
        }
    }
}
