/*
 * Frame-based code-behind whose sole behaviour is loading its XAML-defined layout when
 * constructed.
 */
using Bill.AttachedProperties;
using Bill.Business.Resources;
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.QuickAccess
{
    public partial class MaListeView : Frame
    {
        public MaListeView() => InitializeComponent();
    }
}
