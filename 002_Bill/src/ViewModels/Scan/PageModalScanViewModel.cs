/*
 * Runs a scan modal on behalf of another screen and forwards each accepted result to that screen's
 * IScanListener instead of handling it here. It builds the list of barcode formats to read from
 * the caller's format names and checks connectivity when asked to. The constructor flags decide
 * three things: whether manual entry is offered, whether scans need a network, and whether
 * maintenance of the product service blocks access.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Bill.Core;
using Bill.Core.Commands;
using ZXing;
using Bill.Core.Collections;
using Bill.Business.Models.InfoProduit;
using Bill.Business.Models;
using Bill.Business.Utils.Helpers;
using Bill.Business.Services;
using GalaSoft.MvvmLight.Messaging;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Core;
using Bill.Business.Models.Services;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Scan
{
    public class PageModalScanViewModel : PageViewModelBase, IScanListener
    {
        private bool _isAnalyzing;

        private readonly bool _needInternet;
        private readonly bool _needInfosProduitService;

        public Command CloseButtonCommand
        {
            get => new Command(HandleCloseClick);
        }

        public List<ZXing.BarcodeFormat> Formats { get; set; }

        public string Tips { get; set; }

        public bool SaisieManuelle { get; set; }

        public string TitleSaisieManuelle { get; set; }

        public bool CanScan { get; set; }

        public string CodeBarre { get; set; }

        public IScanListener CallerScanListener { get; set; }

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
        /// lookingFor holds BarcodeFormat member names; null selects the default set below.
        /// </summary>
        public PageModalScanViewModel(IScanListener callerListener, List<string> lookingFor = null, bool isSaisieVisible = true, bool needInternet = true, bool needInfosProduitService = true) : base(StatisticsInfo.Modules.Scan)
        {
            SaisieManuelle = isSaisieVisible;
            TitleSaisieManuelle = TextResources.Scan_ScanControle_Saisie;

            _needInternet = needInternet;
            _needInfosProduitService = needInfosProduitService;

            if (lookingFor == null)
            {
                // The default is a single list entry whose value ORs the format bits together, not
                // one entry per format.
                Formats = new List<ZXing.BarcodeFormat>{
                    ZXing.BarcodeFormat.CODABAR | ZXing.BarcodeFormat.CODE_39 | ZXing.BarcodeFormat.CODE_93 | ZXing.BarcodeFormat.CODE_128 | ZXing.BarcodeFormat.EAN_8 | ZXing.BarcodeFormat.EAN_13 | ZXing.BarcodeFormat.ITF | ZXing.BarcodeFormat.RSS_14 | ZXing.BarcodeFormat.RSS_EXPANDED | ZXing.BarcodeFormat.UPC_A | ZXing.BarcodeFormat.UPC_E,
                };
            }
            else
            {
                var formats = new List<ZXing.BarcodeFormat>();
                foreach (string format in lookingFor)
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that is not a BarcodeFormat member. For example, "EAN_13" parses but "ean13"
                    // throws.
                    formats.Add((ZXing.BarcodeFormat)Enum.Parse(typeof(ZXing.BarcodeFormat), format));
                }

                Formats = formats;
            }

            // A null listener leaves CallerScanListener unset. GotScanResult dereferences it, so a
            // listener is needed before any result is forwarded.
            if (callerListener != null)
            {
                CallerScanListener = callerListener;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Analysis is re-enabled each time the modal appears.
            IsAnalyzing = true;
        }

        void HandleCloseClick()
        {
            NavigationService.PopModal(false, true);     // retour arrière
        }

        public void GotScanResult(ScanResult result)
        {

            // Si on n'a pas de connexion internet, on ne peut pas contacter
            // le serveur pour nous donner les infos produits.
            if (_needInternet && !IsNetworkConnected)
            {
                // Offline with needInternet set, the result never reaches the caller, and analysis
                // resumes only when the error is dismissed.
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.Error,
                    DisplayStatusMessage.Severity.Error));

                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Scan_ScanControle_PasConnexion,
                    () => IsAnalyzing = true);
            }
            else
            {
                // Forwarded as received, including a null result; the caller's listener decides
                // what follows.
                CallerScanListener.GotScanResult(result);
            }
        }

        public override bool CanAccessToService()
        {
            // With needInfosProduitService false, access is never blocked. Otherwise access is
            // refused while the product info service is in maintenance.
            return !_needInfosProduitService || !ServiceDescriptor.INFOS_PRODUITS.IsInMaintenance();
        }
    }
}
