/*
 * Code-behind for a Frame whose content is defined entirely in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.QuickAccess
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecettesView : Frame
    {
        public RecettesView() => InitializeComponent();
    }
}
