/*
 * View model for one activated advantage in a list. It derives the validity label, colour and font
 * from the bon's dates. It also lets the user scan a product barcode and checks it against the
 * bon's EAN list, and it handles deactivation. For scanning, CheckEanAsync opens a scan modal with
 * this object as listener, and the modal later calls GotScanResult. Deactivation runs the view's
 * animation, hides the bon through AvantagesManager, removes the item through the callback
 * supplied by the owner, and hides the "see more" footer during these steps.
 * DeactivateAvantageAnimationAsync must be set before DeactivateBonCommand runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models;
using Bill.Models.Avantages;
using Bill.Services;
using Bill.UI.Scan;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.UI.Avantages.Item
{
    public class AvantageActivatedItemViewModel : AvantagesItemViewModelBase, IScanListener
    {
        private const int _eanLenth = 13;

        public Func<Task> DeactivateAvantageAnimationAsync { get; internal set; }

        public Color ValidityTextColor { get; } = Color.Black;

        private System.Collections.Generic.List<string> _eanList;

        private bool _canBeDeactivated;

        Func<AvantageActivatedItemViewModel, int> _removeItemAction;

        Action<bool> _changeSeeMoreVisibilityAction;

        public bool Haseans { get; }

        public AvantageActivatedItemViewModel(
            Bon bon,
            Action<bool> showLoading,
            Func<AvantageActivatedItemViewModel, int> removeItemAction,
            Action<bool> changeSeeMoreVisibilityAction)
            : base(bon, showLoading)
        {
            _eanList = bon.EanList;
            _canBeDeactivated = bon.CanBeDeactivated;
            _removeItemAction = removeItemAction;
            _changeSeeMoreVisibilityAction = changeSeeMoreVisibilityAction;

            Haseans = bon.EanList != null && bon.EanList.Any();

            // A bon that has started shows its end date, and a future bon shows its start date in
            // the primary colour and italic font. A bon that expires soon turns red at one day or
            // less and otherwise uses the secondary colour.
            if (!IsExpireSoon) {
                if (bon.StartDate < DateTime.Now) {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_Disponibiliter, bon.EndDate.ToFormattedShortDate(true, true));
                } else {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_DisponibiliterFutur, bon.StartDate.ToFormattedShortDate(true, true));
                    ValidityTextColor = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaPrimaryColor"];
                    ExpireFontFamily = (string)Xamarin.Forms.Application.Current.Resources["ItalicFont"];
                }
            } else {
                ValidityTextColor = DaysDelta <= 1 ? Color.Red : (Color)Xamarin.Forms.Application.Current.Resources["TormeliaSecondaryColor"];
            }

            // The command can only execute when the bon carries at least one EAN.
            CheckEanCommand = new CommandAsync(CheckEanAsync, () => Haseans);
        }

        /// <summary>
        /// Each read of this property creates a new CommandAsync.
        /// </summary>
        public CommandAsync DeactivateBonCommand { get { return new CommandAsync(DeactivateBonAsync); } }

        public CommandAsync CheckEanCommand { get; set; }

        private async Task CheckEanAsync() {
            // The modal opens even when scan access is refused, and CanScan tells it so.
            bool canScan = await ScanView.CanAccessToScan();
            navigationService.PushModal(new PageModalScanViewModel(this, new System.Collections.Generic.List<string> { "EAN_13" }, true, true, true)
            { 
                SaisieManuelle = true,
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                CanScan = canScan
            }, false);
        }

        public void GotScanResult(ScanResult result) {
            // The comparison runs in the PopModal completion callback, so any popup appears after
            // the scan modal has closed.
            navigationService.PopModal(false, false, () => {
                var scannedEntry = result.BarcodeValue;
                if (_eanList.Any()) {
                    // Left-pads with zeros to 13 characters, so a 12-digit "012345678905" becomes
                    // "0012345678905". Longer values are left unchanged.
                    while (scannedEntry.Length < _eanLenth) { scannedEntry = "0" + scannedEntry; }
                    DisplayScanResult(_eanList.Any(ean => ean == scannedEntry));
                }
            });
        }

        private void DisplayScanResult(bool isSuccess) {
            if (isSuccess) {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Scan_DescriptionPopUp, DisplayStatusMessage.Severity.Success));
            } else {
				MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Coupon_Scan_ErreurPopUp);

			}
        }

        private async Task DeactivateBonAsync() {
            // The same 250 ms delay is used before each time the footer is shown again.
            var displayFooterDelay = TimeSpan.FromMilliseconds(250);
            try {
                _changeSeeMoreVisibilityAction.Invoke(false);

                await DeactivateAvantageAnimationAsync();
                await AvantagesManager.HideAvantagesAsync(Id);
                _removeItemAction.Invoke(this);

                // For a deactivatable bon, the footer reappears early and the deactivation post
                // starts without being awaited.
                if (_canBeDeactivated) {
                    await Task.Delay(displayFooterDelay);
                    _changeSeeMoreVisibilityAction.Invoke(true);
                    AvantagesManager.DeactivateAvantagePostAsync(Id).FireAndForget();
                }
            }
            finally {
                await Task.Delay(displayFooterDelay);
                _changeSeeMoreVisibilityAction.Invoke(true);
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer, DisplayStatusMessage.Severity.Warning));
            }
        }
    }
}
