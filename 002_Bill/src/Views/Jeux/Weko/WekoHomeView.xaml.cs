/*
 * Page code-behind whose layout comes from its XAML markup.
 */
namespace Bill.Views.Jeux.Weko {
    public partial class WekoHomeView : Controls.Navigation.ContentPageBase {
        public WekoHomeView() {
            // Builds the XAML-declared controls before anything can use them.
            InitializeComponent();
        }
    }
}
