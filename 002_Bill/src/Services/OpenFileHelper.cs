/*
 * Checks the file path, then forwards to the platform IOpenFileHelper registered with
 * DependencyService. A null, empty or whitespace path shows a warning status message instead of
 * opening anything.
 */
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services;

namespace Bill.Services
{
    internal class OpenFileHelper : IOpenFileHelper
    {
        /// <summary>
        /// Resolved once, when this helper is built, and reused for every call.
        /// </summary>
        private readonly IOpenFileHelper _openFileHelper = DependencyService.Get<IOpenFileHelper>();

        public void OpenFileFromPath(string filePath, string mimeType)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                // The NoConnexion message at Warning severity goes through the default MvvmLight
                // messenger, and the platform helper is never called.
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion,
                        DisplayStatusMessage.Severity.Warning));
                return;
            }
            _openFileHelper.OpenFileFromPath(filePath, mimeType);
        }
    }
}
