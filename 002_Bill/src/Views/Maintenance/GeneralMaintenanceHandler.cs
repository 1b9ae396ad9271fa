/*
 * Hooks the HTTP service's service-unavailable callback so the first signal opens a maintenance
 * popup, and signals after that popup's callback has run show a warning toast instead. Two flags,
 * read and set only inside the UI-thread action, track whether the popup is open now and whether
 * it has finished.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Services;
using Bill.ViewModels.Maintenance;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.Views.Maintenance
{
    class GeneralMaintenanceHandler
    {
        bool _hasMaintenanceInformationPageBeenDisplayed;
        bool _isMaintenanceInformationPageDisplayed;

        /// <summary>
        /// Must run before requests can report unavailability; the assignment replaces any callback
        /// set there earlier.
        /// </summary>
        internal void Initialize()
        {
            DependencyService.Resolve<HttpService>().OnServiceUnavailableRequested = OnServiceUnavailableRequested;
        }

        private void OnServiceUnavailableRequested()
        {
            var navigationService = DependencyService.Resolve<NavigationService>();

            ThreadHelper.InvokeOnUIThread(() =>
            {
                // While the popup is open, a repeated signal matches neither branch and is
                // ignored.
                if (!_hasMaintenanceInformationPageBeenDisplayed && !_isMaintenanceInformationPageDisplayed)
                {
                    _isMaintenanceInformationPageDisplayed = true;

                    navigationService.PushPopupAsync(new GeneralMaintenanceViewModel(() =>
                    {
                        _hasMaintenanceInformationPageBeenDisplayed = true;
                        _isMaintenanceInformationPageDisplayed = false;
                    }));

                    return;
                }

                if (_hasMaintenanceInformationPageBeenDisplayed)
                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.Maintenance_ToastMaintenanceGenerale_Description, DisplayStatusMessage.Severity.Warning));
            }, false);
        }
    }
}
