/*
 * Code-behind for a tab content view whose layout comes from compiled XAML.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreView : TabContentView
    {
        public MoreView()
        {
            // Builds the XAML layout; elements named in the XAML are unset until this runs.
            InitializeComponent();
        }
    }
}
