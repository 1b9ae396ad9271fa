/*
 * Backs the purchase-scanning web page. On the first navigation it runs a geolocation check
 * through a popin, and the result either closes the modal or loads the request URL into UrlToNav.
 * The internal ResetLoading and LoadingWebviewEnd hooks drive the loading state. LoadingWebviewEnd
 * also clears _isInitializing, so later navigations skip the location check and the idle-screen
 * setup. The scan button opens a barcode modal with this instance as listener, and GotScanResult
 * forwards the code to the page as a JavaScript call. Leaving the page lets the screen lock again
 * and drops Messenger registrations.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Utils.Helpers;
using Bill.ViewModels.Scan;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.ScanAchat
{
    public class ScanAchatViewModel : PageViewModelBase, IScanListener
    {
        private string _urlTonav;
        /// <summary>
        /// True from construction until LoadingWebviewEnd runs. While it is set, navigation
        /// completion triggers the location check, and DisplayWebViewAsync applies the idle-screen
        /// setting and the loading flags.
        /// </summary>
        private bool _isInitializing;

        public string UrlToNav
        {
            get => _urlTonav;
            set
            {
                SetDataBoundProperty(ref _urlTonav, value, false);
            }
        }

        public CommandAsync ClickOnScanButtonCommand => new CommandAsync(ClickOnScanButtonAsync);

        public ScanAchatViewModel() : base(StatisticsInfo.Modules.ScanAchat)
        {
            _isInitializing = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Undoes any PreventLockScreen(true) applied from the cached setting in
            // DisplayWebViewAsync, so the device can lock again once the page is gone.
            DependencyService.Get<ILockScreenManagement>().PreventLockScreen(false);
            Messenger.Default.Unregister(this);
        }

        public override void OnNavigationCompleted()
        {
            base.OnNavigationCompleted();

            if (_isInitializing)
            {
                // Not awaited; the outcome arrives later through VerifyLocationCallback.
                VerifyLocationAsync().FireAndForget();
            }
        }

        private Task VerifyLocationAsync()
        {
            // Within this class, only LoadingWebviewEnd sets this back to false.
            IsLoading = true;
            var geolocationPopinContext = new GeolocationPopinContext(VerifyLocationCallback, TextResources.ScanAchat_Dialog_Titre, TextResources.ScanAchat_Dialog_GeolocErrorMessage, ViewModelCancellationToken);
            return DependencyService.Get<GeolocationPopinService>().VerifyLocation(geolocationPopinContext);
        }

        private void VerifyLocationCallback(bool canNavigate, bool isInMagasinArea)
        {
            // A true canNavigate starts loading the page URL without awaiting it; false closes the
            // modal without animation.
            if (canNavigate)
            {
                DisplayWebViewAsync().FireAndForget();
            }
            else
            {
                NavigationService.PopModal(false);
            }
        }

        private async Task DisplayWebViewAsync()
        {
            // The URL is assigned before the connectivity check, so UrlToNav is filled even when
            // offline. In that case only the no-data flag and an info status message follow.
            UrlToNav = await ServiceDescriptor.SCAN_ACHAT.GetRequestUrl();
            if (!IsNetworkConnected)
            {
                NoConnectionNoData = true;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NO_INTERNET, DisplayStatusMessage.Severity.INFO));
                return;
            }
            if (_isInitializing)
            {
                // The cached text goes through bool.Parse, so it must read "true" or "false" in
                // any letter case. Nothing is applied when the key is absent.
                string valueRetrievedFromCache = CacheService.Current.GetStringValueIfExist("MiseEnVeille");
                if (valueRetrievedFromCache != null)
                {
                    bool shouldPreventIdleScreen = bool.Parse(valueRetrievedFromCache);
                    DependencyService.Get<ILockScreenManagement>().PreventLockScreen(shouldPreventIdleScreen);
                }
                IsLoading = true;
                IsLoaded = false;
            }
        }

        internal void ResetLoading()
        {
            // The loading indicator comes back only during the first load. After
            // LoadingWebviewEnd, later reloads leave it off.
            if (_isInitializing)
            {
                IsLoading = true;
            }
        }

        internal void LoadingWebviewEnd()
        {
            _isInitializing = false;
            IsLoading = false;
            IsLoaded = true;
        }

        private async Task ClickOnScanButtonAsync()
        {
            // The access check does not block navigation: the modal opens either way, with the
            // result passed as CanScan.
            var canAccessToScan = await ScanHelper.CanAccessToScan();
            // The modal accepts the four listed barcode formats, shows manual entry, and is
            // flagged as needing internet.
            NavigationService.PushModal(new PageModalScanViewModel(this, new List<string>
                                                                            {
                                                                                "EAN_13"
                                                                                , "EAN_8"
                                                                                , "UPC_E"
                                                                                , "CODE_128"
                                                                            },
                                                                            isSaisieVisible: true, needInternet: true,
                                                                            needInfosProduitService: false)
            {
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                TitleSaisieManuelle = TextResources.Scan_ScanControle_Saisie,
                CanScan = canAccessToScan
            }, false);
        }

        public void GotScanResult(ScanResult result)
        {
            // Runs on the UI thread because it pops a page and sends a message to the view.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                NavigationService.PopModal(false);
                // Value and add-on are joined and then encoded as a quoted JavaScript string. For
                // example, value 123 with add-on 45 gives NotifierScan("12345");
                MessagingCenter.Send(this, "ExecuteJS", "NotifierScan(" + HttpUtility.JavaScriptStringEncode(result.BarcodeValue + result.BarcodeAddon, true) + ");");
            });
        }
    }
}
