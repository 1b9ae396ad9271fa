/*
 * Drives the FastPass web page. On appearing it shows the current store's name. When online, it
 * marks the page as loading and sets URL to the encoded address from the FASTPASS service
 * descriptor. The view's navigation handler then runs PageLoadedCommand, which sets the loaded
 * state. Offline, no URL is set; instead NoConnectionNoData is raised and a no-connection warning
 * goes out through the MvvmLight messenger.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services;
using Bill.Business.Models.Services;
using Bill.Services;
using Bill.Business.Services.Statistics;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.FastPass
{
    public class FastPassViewModel : PageViewModelBase
    {
        #region Privates Fields

        private string _url;
        private string _magasin;

        #endregion
        #region Properties

        public Command PageLoadedCommand { get; set; }

        public string Magasin
        {
            get
            {
                return _magasin;
            }
            private set
            {
                SetDataBoundProperty(ref _magasin, value);
            }
        }

        public string URL
        {
            get
            {
                return _url;
            }
            set
            {
                SetDataBoundProperty(ref _url, value);
            }
        }
        #endregion


        /// <summary>
        /// Registers with no statistics module and no tracked view.
        /// </summary>
        public FastPassViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {

            PageLoadedCommand = new Command(PageLoaded);
        }

        private void PageLoaded(object obj)
        {
            IsLoaded = true;
            IsLoading = false;
        }

        public async override Task OnAppearingAsync()
        {
            // When no store is selected, Magasin keeps its previous value.
            if (App.AppContext.CurrentMagasin != null)
                Magasin = App.AppContext.CurrentMagasin.Name;

            if (IsNetworkConnected)
            {
                // The flags are set before the await, so the page reads as loading until the web
                // view reports navigation done.
                IsLoaded = false;
                IsLoading = true;
                URL = UrlHelper.UrlEncode(await ServiceDescriptor.FASTPASS.GetRequestUrl());
            }
            else
            {
                NoConnectionNoData = true;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
            }
        }
    }
}
