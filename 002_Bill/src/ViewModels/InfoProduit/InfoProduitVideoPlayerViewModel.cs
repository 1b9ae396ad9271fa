/*
 * Backs the product-info video popup: the constructor puts the caller's URL into a bindable
 * property, and the close command pops the popup through the navigation service.
 */
using Bill.Business.Services.Statistics;
using Bill.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.InfoProduit
{
    public class InfoProduitVideoPlayerViewModel : PageViewModelBase
    {
        #region properties

        private string _videoUrl;

        public string VideoUrl { 
            get {
                return _videoUrl;
            }
            set
            {
                // SetDataBoundProperty stores the value and raises the change, so anything bound
                // to VideoUrl sees the new URL.
                SetDataBoundProperty(ref _videoUrl, value);
            }
        }

        /// <summary>
        /// The close button of the video popup.
        /// </summary>
        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());

        #endregion

        #region ctor et dtor
        public InfoProduitVideoPlayerViewModel(string videoUrl) : base(StatisticsInfo.Modules.InfoProduct)
        {
            VideoUrl = videoUrl;
        }
        #endregion
    }
}
