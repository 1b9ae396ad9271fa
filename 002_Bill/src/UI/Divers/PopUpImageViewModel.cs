/*
 * View model that stores the image address passed to its constructor and exposes it as Url.
 */
using Bill.Controls.Navigation;
using Bill.Models.Wsp;
using Bill.Resources.Localization;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Services.Statistics.StatisticsInfo;
using Bill.Services.WebServices.Api.ApiStatisticsInfo;
using Bill.Services.WebServices.Api.Wsp;
using Bill.Settings.ContentPersistant;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;

namespace Bill.UI.Divers
{
    public class PopUpImageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Set from the constructor argument, and the internal setter lets code in the same
        /// assembly replace it afterwards.
        /// </summary>
        public string Url { get; internal set; }

        public PopUpImageViewModel(string urlImage) : base(Modules.FirebasePopin, BatchProxyService.TrackView.None)
        {
            // Stored exactly as given, since a null or empty address is not checked here.
            Url = urlImage;
        }
    }
}
