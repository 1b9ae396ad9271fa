/*
 * Code-behind for a Xamarin.Forms Frame whose layout comes from XAML.
 */
namespace Bill.Views.Home.HomeCarburant {
    using Xamarin.Forms;

    public partial class CarburantView : Frame {

        public CarburantView() {
            // Loads the XAML-defined content; named elements are unset before this runs.
            InitializeComponent();
        }
    }
}
