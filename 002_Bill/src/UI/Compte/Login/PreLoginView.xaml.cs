using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Navigation;

using Bill.Data;

using Bill.AttachedProperties;


namespace Bill.UI.Compte.Login
{
    /// <summary>
    /// Class PreLoginView
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreLoginView : PageModal
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreLoginView" /> class.
        /// </summary>
        public PreLoginView() : base(false, false)
        {
            // Builds the compiled XAML; the button commands bind only once a PreLoginViewModel
            // becomes the BindingContext.
            InitializeComponent();
        }
    }
}
