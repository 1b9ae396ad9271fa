/*
 * Code-behind for a compiled XAML page deriving from PageModal; construction only loads its
 * markup.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.PCE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailEncartementView : PageModal
    {
        public EmailEncartementView() : base(false, false)
        {
            // Builds the elements declared in the paired XAML, so it must run before any of them
            // are accessed.
            InitializeComponent();
        }
    }
}
