/*
 * Backs a popup that shows the image at the URL passed to the constructor; the close command pops
 * the popup through the navigation service.
 */
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.Divers
{
    public class ImagePopupViewModel : PageViewModelBase
    {
        public string Url { get; internal set; }

        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());

        public ImagePopupViewModel(string urlImage) : base(StatisticsInfo.Modules.FirebasePopin)
        {
            this.Url = urlImage;
        }
    }
}
