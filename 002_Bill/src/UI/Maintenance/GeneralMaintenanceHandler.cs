/*
 * Reacts to the HTTP service's service-unavailable signal on the UI thread. The first signal
 * pushes a maintenance popup. Signals arriving while the popup is open do nothing. After the
 * popup's view model invokes its callback, each later signal sends an error status message
 * instead.
 */
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Services;
using Bill.Services.Http;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Maintenance
{
    internal class GeneralMaintenanceHandler
    {
        /// <summary>
        /// Set only by the popup's callback, and never reset.
        /// </summary>
        private bool _hasMaintenanceInformationPageBeenDisplayed;
        private bool _isMaintenanceInformationPageDisplayed;

        internal void Initialize()
        {
            // Assignment replaces any earlier handler, so signals reach this class only after
            // Initialize runs.
            DependencyService.Resolve<HttpService>().OnServiceUnavailableRequested = OnServiceUnavailableRequested;
        }

        private void OnServiceUnavailableRequested()
        {
            var navigationService = DependencyService.Resolve<NavigationService>();

            ThreadHelper.InvokeOnUIThread(() =>
            {
                if (!_hasMaintenanceInformationPageBeenDisplayed && !_isMaintenanceInformationPageDisplayed)
                {
                    // Set before pushing, so a second signal during the push is ignored.
                    _isMaintenanceInformationPageDisplayed = true;
                    navigationService.PushPopup(new GeneralMaintenanceViewModel(() =>
                    {
                        _hasMaintenanceInformationPageBeenDisplayed = true;
                        _isMaintenanceInformationPageDisplayed = false;
                    }));
                }
                else if (_hasMaintenanceInformationPageBeenDisplayed)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.Maintenance_ToastMaintenanceGenerale_Description, DisplayStatusMessage.Severity.Error));
                }
            }, false);
        }
    }
}
