/*
 * Code-behind for a modal page, built from compiled XAML, that keeps its top bar but disables the
 * back button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Navigation;

namespace Bill.UI.Divers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TutoHtmlLabelModalView : PageModal
	{
        public TutoHtmlLabelModalView():base(enableBackButton: false, hideTopbar: false)
        {
            // Builds the page's elements from its XAML, so it must run before any of them are
            // used.
            InitializeComponent();
        }
	}
}
