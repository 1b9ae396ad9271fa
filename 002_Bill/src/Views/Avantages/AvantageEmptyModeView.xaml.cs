using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages
{
    /// <summary>
    /// What the offers home shows when there is no offer, banner or game: the empty-mode title
    /// and description.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantageEmptyModeView : Grid
    {
        public AvantageEmptyModeView()
        {
            InitializeComponent();
        }
    }
}
