/*
 * Runs the scan web page: after navigation it checks location through GeolocationPopinService and
 * either resolves the web view URL or closes the modal. Loading state is kept in step with
 * ScanAchatWebView through MessagingCenter messages, with _isInitializing deciding whether the
 * spinner shows. Scanning pushes a modal scanner with this object as listener, and each result is
 * handed to the page as a JavaScript call sent as "ExecuteJS".
 */
using Xamarin.Forms;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Settings;
using Bill.Services.Abstract;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Base;
using Bill.UI.Scan;
using Bill.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Core.Resources;
using Bill.Models.Services;
using Bill.Services.Authentication;
using GalaSoft.MvvmLight.Messaging;

namespace Bill.UI.ScanAchat
{
    public class ScanAchatViewModel : PageViewModelBase, IScanListener
    {
        private string _urlTonav;
        /// <summary>
        /// Stays true until the web view first sends "LoadingEnd"; after that, reset messages no
        /// longer show the spinner and DisplayWebViewAsync skips the keep-awake and loading setup.
        /// </summary>
        private Boolean _isInitializing = true;

        public string UrlToNav
        {
            get { return this._urlTonav; }
            set { this.SetDataBoundProperty(ref _urlTonav, value); }
        }

        public ScanAchatViewModel() : base(StatisticsInfo.Modules.ScanAchat)
        {
            MessagingCenter.Subscribe<ScanAchatWebView>(this, "LoadingEnd", LoadingWebviewEnd);
            MessagingCenter.Subscribe<ScanAchatWebView>(this, "ResetLoadingActivity", ResetLoading);
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Turns off any keep-awake that DisplayWebViewAsync enabled from the cached setting.
            DependencyService.Get<ILockScreenManagement>().PreventLockScreen(false);
            Messenger.Default.Unregister(this);
        }

        public override void OnNavigationCompleted()
        {
            base.OnNavigationCompleted();

            // Not awaited; the outcome arrives later through VerifyLocationCallback.
            VerifyLocationAsync().FireAndForget();
        }

        private Task VerifyLocationAsync()
        {
            // Set before the check so the spinner covers the location dialog and lookup.
            IsLoading = true;
            GeolocationPopinContext context = new GeolocationPopinContext(this.VerifyLocationCallback, TextResources.ScanAchat_Dialog_Titre,
                                                                          TextResources.ScanAchat_Dialog_GeolocErrorMessage, this.ViewModelCancellationToken);
            return DependencyService.Get<GeolocationPopinService>().VerifyLocation(context);
        }

        private void VerifyLocationCallback(bool canNavigate, bool isInMagasinArea)
        {
            // A refused check pops the modal, leaving the page without loading the web view.
            if (canNavigate)
                DisplayWebViewAsync().FireAndForget();
            else
                this.NavigationService.PopModal(false, true);
        }

        private async Task DisplayWebViewAsync()
        {
            // The URL is assigned before the network test, so the bound web view gets it even when
            // offline.
            this.UrlToNav = await ServiceDescriptor.SCAN_ACHAT.GetRequestUrl();
            if (!this.IsNetworkConnected)
            {
                this.NoConnectionNoData = true;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
            }
            else if (_isInitializing)
            {
                string value = CacheService.Current.GetStringValueIfExist("MISE_EN_VEILLE");
                if (value != null)
                {
                    // Boolean.Parse throws unless the cached text is "True" or "False"
                    // (case-insensitive); a missing key leaves the lock screen untouched.
                    bool keepAwake = Boolean.Parse(value);

                    DependencyService.Get<ILockScreenManagement>().PreventLockScreen(keepAwake);
                }
                this.IsLoading = true;
                this.IsLoaded = false;
            }
        }

        private void ResetLoading(ScanAchatWebView obj)
        {
            if(_isInitializing)
                this.IsLoading = true;
        }

        private void LoadingWebviewEnd(ScanAchatWebView obj)
        {
            _isInitializing = false;
            this.IsLoading = false;
            this.IsLoaded = true;
        }
        /// <summary>
        /// Expression-bodied, so each read builds a new command instance.
        /// </summary>
        public Core.CommandAsync ClickOnScanButtonCommand => new Core.CommandAsync(ClickOnScanButtonAsync);

        private async Task ClickOnScanButtonAsync()
        {
            bool accessToScan = await ScanView.CanAccessToScan();

            List<string> BarcodeFormatTypes = new List<string>(new string[] { "EAN_13", "EAN_8", "UPC_E", "CODE_128" });
            // The modal is pushed even when scan access is refused; CanScan carries that result to
            // the scanner page.
            this.NavigationService.PushModal(new PageModalScanViewModel(this, BarcodeFormatTypes, true, true, false)
            {
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                TitleSaisieManuelle = TextResources.Scan_ScanControle_Saisie,
                CanScan = accessToScan
            });
        }
        public void GotScanResult(ScanResult result)
        {
            // The scanner may call back off the UI thread, so navigation and messaging are
            // marshalled.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                this.NavigationService.PopModal(false, true);
                // Backslashes are escaped before quotes so the added escapes aren't doubled; ab"c
                // becomes ab\"c, sent as NotifierScan("ab\"c");.
                string code = string.Concat(result.BarcodeValue, result.BarcodeAddon).Replace("\\", "\\\\").Replace("\"", "\\\"");
                MessagingCenter.Send<ScanAchatViewModel, string>(this, "ExecuteJS", $"NotifierScan(\"{code}\");");
            }, false);
        }
    }
}
