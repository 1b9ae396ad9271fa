/*
 * Code-behind for a StackLayout whose content comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerControl : StackLayout
    {
        public BannerControl()
        {
            // Loads the XAML-defined children into this layout.
            InitializeComponent();
        }
    }
}
