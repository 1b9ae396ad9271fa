/*
 * Code-behind for a modal page whose layout is defined in XAML, compiled at build time.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CreationFid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeopostalInputView : PageModal
    {
        public GeopostalInputView() : base(false, false)
        {
            // Builds the page's elements from its XAML.
            InitializeComponent();
        }
    }
}
