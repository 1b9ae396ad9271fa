/*
 * Code-behind for a Frame whose layout comes from compiled XAML, loaded when constructed.
 */
using Bill.AttachedProperties;
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home.QuickAccess
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_Recettes : Frame
    {
        public Home_Recettes()
        {
            // Builds the child elements from the paired XAML before any of them is used.
            InitializeComponent();
        }
    }
}
