/*
 * Code-behind for a modal page whose layout and controls come entirely from its compiled XAML.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CreationFid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeopostalInputPageModal : ContentPageBaseModal
    {
        public GeopostalInputPageModal() : base(false, false)
        {
            // Loads the XAML-defined controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
