/*
 * Handles barcodes read by the scanner on the main scan page. Each result first clears IsAnalyzing
 * and then takes one of three routes. With no network, an error is shown. A value that passes the
 * web URL check opens in a web modal. Anything else goes to ScanService.AnalyzeAsync, whose
 * callbacks show a message, open the product info page, or show the server's error. Paths that end
 * in an error message set IsAnalyzing back to true, either at once or when the message is
 * dismissed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.InfoProduit;
using Bill.Business.Models.Scan;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.UI.TabControl;
using Bill.ViewModels.InfoProduit;
using Bill.ViewModels.WebContent;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Scan
{
    public class InfoProduitScanViewModel : PageViewModelBase, IScanListener
    {
        internal const string RootLink = "scan";

        private bool _isAnalyzing;
        public List<ZXing.BarcodeFormat> Formats { get; set; }
        public string Tips { get; set; }
        public string CodeBarre { get; set; }
        public bool CanScan { get; set; }
        public IScanListener ScanListener { get; set; }

        public InfoProduitScanViewModel()
        {
            // The page's scanner gives its codes to this view model, as the scan modal's does to its own.
            ScanListener = this;
        }

        /// <summary>
        /// Recomputed on each read from the product info service's activation state.
        /// </summary>
        public bool GotInfoProduit
        {
            get { return ServiceDescriptor.INFOS_PRODUITS.IsActivated(); }
        }

        private bool _manualInputInProgress;
        public bool ManualInputInProgress
        {
            get { return _manualInputInProgress; }
            set
            {
                SetDataBoundProperty(ref _manualInputInProgress, value);
            }
        }


        public bool IsAnalyzing
        {
            get { return _isAnalyzing; }
            set
            {
                SetDataBoundProperty(ref _isAnalyzing, value);
            }
        }
        /// <summary>
        /// Restarts analysis each time the page appears and clears any loading state left from an
        /// earlier scan.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            IsAnalyzing = true;
            IsLoading = false;
        }

        public override void OnNavigationCompleted()
        {
            base.OnNavigationCompleted();
            Logger.WriteLog("Navigate Super Scan");
        }

        public void GotScanResult(ScanResult result)
        {
            // Cleared first; each branch below decides whether and when it becomes true again.
            IsAnalyzing = false;
            // Si on n'a pas de connexion internet, on ne peut pas contacter
            // le serveur pour nous donner les infos produits.
            if (!IsNetworkConnected)
            {
                // The error is shown on the UI thread, and its dismiss callback re-enables
                // analysis.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.Error,
                        DisplayStatusMessage.Severity.Error));
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Scan_ScanControle_PasConnexion,
                        () => IsAnalyzing = true);
                });
                return;
            }
            // A null result after the network check does nothing and leaves IsAnalyzing false.
            if (result != null)
            {
                // The encoded value is passed by ref to CheckWebUrl, so the modal opens whatever
                // value the check leaves in urlToCheck. The web modal receives a callback that
                // sets IsAnalyzing back to true.
                string urlToCheck = UrlHelper.UrlEncode(result.BarcodeValue);
                if (UrlHelper.CheckWebUrl(ref urlToCheck))
                {
                    NavigationService.PushModal(new WebContentModalViewModel(urlToCheck, string.Empty, StatisticsInfo.Modules.None, null, true, () => IsAnalyzing = true), true);
                    return;
                }
                // IsLoading stays true until one of the callbacks below clears it.
                IsLoading = true;
                // The analysis is started through the task factory, so GotScanResult returns
                // without waiting for it.
                Task.Factory.StartNew(async () =>
                {
                    ScanService service = DependencyService.Get<ScanService>();
                    await service.AnalyzeAsync(result.BarcodeValue, result.BarcodeFormat, result.BarcodeAddon,
                                               InfoProduitTagOrigin.Scan, (type, data) =>
                                               {
                                                       // The type string selects the outcome, and the shape
                                                       // expected for data depends on that type.
                                                       switch (type)
                                                       {
                                                           case "OUVERTURE_IXNELIA:":
                                                               // When the confirmation is dismissed, the app
                                                               // switches to the Accueil tab.
                                                               MessageHelper.DisplayInformation("Succès !", "Mode privé activé avec succès.", () => NavigationService.SelectTab(Tabs.Accueil));
                                                               return;
                                                           case "INFOS_PRODUIT":
                                                               ThreadHelper.InvokeOnUIThread(() =>
                                                               {
                                                                   // The product path needs an InfoProduitDetails
                                                                   // payload. Any other type, or null, shows a product
                                                                   // error, ends loading and resumes scanning.
                                                                   if (!(data is InfoProduitDetails details))
                                                                   {
                                                                       MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Scan_ScanControle_ErreurProduit);
                                                                       IsLoading = false;
                                                                       IsAnalyzing = true;
                                                                       return;
                                                                   }

                                                                   // The product page is opened with its scan button,
                                                                   // plus the scan origin and EAN as parameters.
                                                                   InfoProduitViewModel page = new InfoProduitViewModel
                                                                   {
                                                                       HasScanButton = true
                                                                   };
                                                                   page.AddParameter("ecranorigine", InfoProduitTagOrigin.Scan.ToString());
                                                                   page.AddParameter("ean", details.Ean);
                                                                   NavigationService.Push(page);
                                                               });
                                                               break;
                                                           default:
                                                               // Other types show the text carried by a
                                                               // ScanDataResponse payload. If the payload is not
                                                               // one, or has no value, the message text is null.
                                                               MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups,
                                                                   (data as ScanDataResponse)?.Value?.ToString());
                                                               IsLoading = false;
                                                               IsAnalyzing = true;
                                                               return;
                                                       }
                                                   },
                                                   (errorMessage) =>
                                                   {
                                                       // Loading always ends here. A null error message
                                                       // returns without a popup and without setting
                                                       // IsAnalyzing back to true.
                                                       IsLoading = false;
                                                       if (errorMessage == null)
                                                       {
                                                           return;
                                                       }            

                                                       MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, errorMessage,
                                                                        () =>
                                                                        {
                                                                            // When the message is dismissed, IsAnalyzing is set
                                                                            // on the UI thread.
                                                                            ThreadHelper.InvokeOnUIThread(() => IsAnalyzing = true);
                                                                        });
                                                   }, ViewModelCancellationToken);
                });
            }
        }

        /// <summary>
        /// The page is reachable unless the product info service is in maintenance; the activation
        /// state only drives GotInfoProduit.
        /// </summary>
        public override bool CanAccessToService()
        {
            return !ServiceDescriptor.INFOS_PRODUITS.IsInMaintenance();
        }
    }
}
