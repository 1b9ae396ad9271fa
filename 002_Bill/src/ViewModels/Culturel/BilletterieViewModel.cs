/*
 * Shows the ticketing web page: on appearing with a network connection it switches to the loading
 * state, fetches the ticketing request URL, URL-encodes it and binds it to URL; offline it sets
 * NoConnectionNoData and broadcasts a low-severity no-connection status message. The view ends the
 * loading state by running PageLoadedCommand.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Culturel
{
    public class BilletterieViewModel : PageViewModelBase
    {
        private string _url;

        public Command PageLoadedCommand
        {
            get => new Command(PageLoaded);
        }

        public string URL
        {
            get => _url;
            set => SetDataBoundProperty(ref _url, value);
        }

        public BilletterieViewModel() : base(StatisticsInfo.Modules.Culturel, BatchProxyService.TrackView.Billetterie)
        {
        }

        private void PageLoaded()
        {
            // Undoes the loading state set in OnAppearingAsync once the view reports that the page
            // has loaded.
            IsLoaded = true;
            IsLoading = false;
        }

        public override async Task OnAppearingAsync()
        {
            if (IsNetworkConnected)
            {
                IsLoaded = false;
                IsLoading = true;
                URL = UrlHelper.UrlEncode(await ServiceDescriptor.BILLETTERIE.GetRequestUrl());
            }
            else
            {
                NoConnectionNoData = true;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnection, DisplayStatusMessage.Severity.Low));
            }
        }
    }
}
