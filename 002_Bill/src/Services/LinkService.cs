/*
 * Opens links outside the app: store links go to a platform-specific IAppLinkService resolved
 * through DependencyService, and web pages open in the external browser through
 * Xamarin.Essentials. When no browser is supported, a warning status message is broadcast over the
 * MVVM Light messenger instead.
 */
using Bill.Data;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Bill.Views.Application;
using Bill.Core;
using Bill.Core.Messages.Msg;

namespace Bill.Services
{
    public class LinkService
    {
        readonly Abstract.IAppLinkService _appLinkService = DependencyService.Get<Abstract.IAppLinkService>();

        public LinkService()
        {
        }

        public void OpenStoreUrl(String urlStore, String urlApp)
        {
            _appLinkService.OpenStoreUrl(urlStore, urlApp);
        }

        public async Task OpenWebExternalUrl(string url)
        {

            try
            {
                await Xamarin.Essentials.Browser.OpenAsync(url, BrowserLaunchMode.External);
            }
            catch (FeatureNotSupportedException)
            {
                // Only FeatureNotSupportedException is handled here; any other exception from
                // OpenAsync propagates to the awaiting caller.
                Messenger.Default.Send(new DisplayStatusMessage(Bill.Data.TextResources.Commun_Bandeau_PasDeNavigateur, DisplayStatusMessage.Severity.Warning));
            }
        }
    }
}
