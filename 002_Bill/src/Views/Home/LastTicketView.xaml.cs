/*
 * Code-behind for a Frame-based view whose layout comes from XAML compiled at build time.
 */
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LastTicketView : Frame
    {
        public LastTicketView()
        {
            // Builds the XAML-defined children, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
