using Bill.Analytics;
using Bill.Consts;
using Bill.Controls.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte
{
    public partial class MonCompteView : TabContentView
    {
        public MonCompteView()
        {
            // Builds the layout from the markup; named elements exist only afterwards.
            InitializeComponent();
        }
    }
}
