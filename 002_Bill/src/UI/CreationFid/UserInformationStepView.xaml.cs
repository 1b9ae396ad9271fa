/*
 * Code-behind for a modal page whose layout is defined in XAML, compiled at build time.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CreationFid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInformationStepView : PageModal
    {
        public UserInformationStepView() : base(false, false)
        {
            // Builds the XAML-declared controls; fields for named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
