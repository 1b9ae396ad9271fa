/*
 * Code-behind for a XAML view, whose constructor only builds the markup compiled at build time.
 */
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages.Activated
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantagesActivatedListView
    {
        public AvantagesActivatedListView()
        {
            // Creates the controls declared in the XAML; named elements are null before this runs.
            InitializeComponent();
        }
    }
}
