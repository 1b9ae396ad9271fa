/*
 * Code-behind for a page built from compiled XAML, passing isModal false and supportRotation false
 * to its PageModal base.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Prospectus.Catalogue
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrataReaderPage : PageModal
    {
        public ErrataReaderPage() : base(isModal: false, supportRotation: false)
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
