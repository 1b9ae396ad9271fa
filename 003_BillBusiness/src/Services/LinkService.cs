/*
 * Opens app-store links and external web pages, the latter optionally behind a confirmation
 * dialog. Store links go to a platform service resolved through DependencyService. The
 * confirmation path hands off to OpenWebExternalUrl without awaiting it.
 */
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Services.Abstract;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class LinkService
    {
        private readonly IAppLinkService _appLinkService = DependencyService.Get<IAppLinkService>();

        #region Public methods

        public void OpenStoreUrl(string urlStore, string urlApp)
        {
            _appLinkService.OpenStoreUrl(urlStore, urlApp);
        }

        public void OpenWebExternalUrlWithConfirmation(string url)
        {
            // Only a positive answer opens the page. The open is started without being awaited, so
            // the dialog callback returns immediately.
            MessageHelper.DisplayConfirmation(string.Empty, TextResources.Commun_PopUp_ConfirmationSiteExterne,
            (answer) =>
            {
                if (answer)
                {
                    OpenWebExternalUrl(url).FireAndForget();
                }
            }, TextResources.Commun_PopUp_ConfirmationSiteExterneOK, TextResources.Commun_PopUp_ConfirmationSiteExterneNOK);
        }

        public async Task OpenWebExternalUrl(string url)
        {
            try
            {
                // Only FeatureNotSupportedException is turned into a warning status message,
                // broadcast through the MVVM Light messenger; other exceptions reach the caller.
                await Browser.OpenAsync(url, BrowserLaunchMode.External);
            }
            catch (FeatureNotSupportedException)
            {
                Messenger.Default.Send<DisplayStatusMessage>(
                    new DisplayStatusMessage(
                        TextResources.Commun_Bandeau_PasDeNavigateur,
                        DisplayStatusMessage.Severity.Warning));
            }
        }

        #endregion
    }
}
