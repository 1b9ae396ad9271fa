/*
 * Code-behind for a modal page whose whole content comes from its XAML, compiled at build time.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailAvantagePageModal : ContentPageBaseModal
    {
        public DetailAvantagePageModal() : base(false, false)
        {
            // Builds the XAML-declared elements, which don't exist before this call.
            InitializeComponent();
        }
    }
}
