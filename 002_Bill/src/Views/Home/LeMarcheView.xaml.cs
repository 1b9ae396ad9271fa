/*
 * Grid-based view whose constructor only builds the layout declared in its XAML.
 */
using Bill.Business.Resources;
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home
{
    public partial class LeMarcheView : Grid
    {
        public LeMarcheView()
        {
            // Without this call, the XAML-declared children are never created.
            this.InitializeComponent();
        }
    }
}
