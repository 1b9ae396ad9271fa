/*
 * Modal page whose constructor passes false for both of the base constructor's arguments, then
 * loads its compiled XAML layout.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.UI.Avantages.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailAvantagePage : ContentPageBaseModal
    {
        public DetailAvantagePage() : base(false, false)
        {
            // Builds the controls declared in the XAML, so none of them exist before this call.
            InitializeComponent();
        }
    }
}
