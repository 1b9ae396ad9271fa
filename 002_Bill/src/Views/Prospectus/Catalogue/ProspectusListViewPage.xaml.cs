/*
 * Builds the catalogue list page and sizes its two banner images from the screen width.
 */
namespace Bill.Views.Prospectus.Catalogue
{
    public partial class ProspectusListView : global::Bill.Controls.Navigation.ContentPageBase
    {
        public ProspectusListView ()
        {
            InitializeComponent();
            
            // Height is about a third of the width, so a 360-wide screen gives 120.
            BannerImage.HeightRequest = App.ScreenWidth * 0.3333333432674408;
            BannerImageEmptyMode.HeightRequest = App.ScreenWidth * 0.3333333432674408;
        }
    }
}
