/*
 * Code-behind for a Xamarin.Forms page deriving from ContentPageBase; its constructor only builds
 * the XAML layout.
 */
using Bill.Controls.Navigation;
using Bill.Data;
using Bill.Controls;
using Bill.Controls.Containers;
using Bill.UI.Avantages.Item;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages.Hidden
{
    public partial class AvantagesHiddenListPage : ContentPageBase
    {
        public AvantagesHiddenListPage()
        {
            // Builds the controls declared in the paired XAML file; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
