/*
 * Code-behind for a build-time-compiled XAML view whose constructor only loads its markup.
 */
using Bill.ViewModels.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerControl
    {
        public BannerControl()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
