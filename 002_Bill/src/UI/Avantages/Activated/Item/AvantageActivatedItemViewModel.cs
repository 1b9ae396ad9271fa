/*
 * Backs one activated advantage item. It builds the validity text and styling from the response
 * and lets the user scan a barcode to check it against the item's EAN list. It also removes the
 * item on deactivation. Scanning opens a modal scan page with this object as listener; the page
 * calls GotScanResult after the modal closes. Deactivation works with the owning list through two
 * callbacks supplied at construction, one toggling a visibility flag and one removing this item.
 * DeactivateAvantageAnimationAsync must be assigned before DeactivateBonCommand runs, because it
 * is awaited directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Avantages;
using Bill.Services;
using Bill.UI.Avantages.Item;
using Bill.UI.Scan;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.UI.Avantages.Activated.Item
{
    public class AvantageActivatedItemViewModel : AvantagesItemViewModelBase, IScanListener
    {
        #region fields

        /// <summary>
        /// Scanned values shorter than this are left-padded with zeros before comparison.
        /// </summary>
        private const int _eanLenth = 13;

        private List<string> _eanList;
        private bool _canBeDeactivated;
        private Func<AvantageActivatedItemViewModel, int> _removeItemAction;
        private Action<bool> _changeSeeMoreVisibilityAction;

        #endregion fields

        #region general properties

        public bool Haseans { get; }

        #endregion general properties

        #region commands

        public CommandAsync DeactivateBonCommand => new CommandAsync(DeactivateBonAsync);

        public CommandAsync CheckEanCommand { get; set; }

        public Func<Task> DeactivateAvantageAnimationAsync { get; internal set; }

        #endregion commands

        #region UI properties

        public Color ValidityTextColor { get; private set; } = Color.Black;

        #endregion UI properties
        
        public AvantageActivatedItemViewModel(AvantageResponse avantageResponse, bool isNew, Action<bool> showLoading, Func<AvantageActivatedItemViewModel, int> removeItemAction, Action<bool> changeSeeMoreVisibilityAction) : base(avantageResponse, isNew, showLoading)
        {
            _eanList = avantageResponse.EanList;
            _canBeDeactivated = avantageResponse.CanBeDeactivated;
            _removeItemAction = removeItemAction;
            _changeSeeMoreVisibilityAction = changeSeeMoreVisibilityAction;

            // A null or empty list makes this false, which disables CheckEanCommand through its
            // can-execute predicate.
            Haseans = avantageResponse.EanList != null && avantageResponse.EanList.Any();

            SetValidityInfo(avantageResponse);

            CheckEanCommand = new CommandAsync(CheckEanAsync, () => Haseans);
        }

        /// <summary>
        /// IsExpireSoon and DaysDelta come from the base class. When the item is expiring soon,
        /// only the colour changes here: red when DaysDelta is 1 or less, e.g. 0 or 1, and the
        /// secondary colour otherwise. ValidityLabel is not set on that path. An item that has not
        /// started yet shows its start date in the primary colour and italic font instead of its
        /// end date.
        /// </summary>
        private void SetValidityInfo(AvantageResponse avantage)
        {
            if (IsExpireSoon == false)
            {
                if (avantage.StartDate < DateTime.Now)
                {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_Disponibiliter, avantage.EndDate.ToFormattedShortDate(true, true));
                }
                else
                { 
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_DisponibiliterFutur, avantage.StartDate.ToFormattedShortDate(true, true));

                    ValidityTextColor = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaPrimaryColor"];
                    ValidityFontFamily = (string)Xamarin.Forms.Application.Current.Resources["ItalicFont"];
                }
            }
            else
            {
                ValidityTextColor = DaysDelta <= 1 ? Color.Red : (Color)Xamarin.Forms.Application.Current.Resources["TormeliaSecondaryColor"];

            }
        }

        private async Task CheckEanAsync()
        {
            // The modal opens even when scan access is refused. The permission result is handed to
            // it as CanScan, scanning is limited to EAN_13 and manual entry is enabled.
            var canScan = await ScanView.CanAccessToScan();
            navigationService.PushModal(new PageModalScanViewModel(this, new List<string> { "EAN_13" }, hasScanner: true, hasLamp: true, hasFeedbackSettings: true)
            {
                SaisieManuelle = true,
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                CanScan = canScan
            });
        }

        public void GotScanResult(ScanResult result)
        {
            navigationService.PopModal(false, false, () =>
            {
                var scannedEntry = result.BarcodeValue;

                // With an empty list, no message is shown.
                if (_eanList.Any())
                {
                    // For example, "12345" becomes "0000000012345". Values of 13 or more
                    // characters are compared unchanged.
                    while (scannedEntry.Length < _eanLenth)
                    {
                        scannedEntry = "0" + scannedEntry;
                    }

                    DisplayScanResult(_eanList.Any(ean => ean == scannedEntry));
                }
            });
        }

        private void DisplayScanResult(bool isSuccess)
        {
            if (isSuccess)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Scan_DescriptionPopUp, DisplayStatusMessage.Severity.Success));
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups,
                                           TextResources.Coupon_Scan_ErreurPopUp);
            }
        }

        /// <summary>
        /// Hides the visibility flag, plays the animation, hides the item locally and removes it
        /// from the list, in that order. For a deactivatable item, HideAvantagesAsync is called
        /// again when offline. After 250 ms the flag is restored and the server deactivation is
        /// posted.
        /// </summary>
        private async Task DeactivateBonAsync()
        {
            var displayFooterDelay = TimeSpan.FromMilliseconds(250);

            try
            {
                _changeSeeMoreVisibilityAction(false);

                await DeactivateAvantageAnimationAsync();
                await AvantagesManager.Current.HideAvantagesAsync(Id);
                _removeItemAction(this);

                if (_canBeDeactivated)
                {
                    if (Connectivity.NetworkAccess < NetworkAccess.Internet)
                    {
                        await AvantagesManager.Current.HideAvantagesAsync(Id);
                    }

                    await Task.Delay(displayFooterDelay);

                    _changeSeeMoreVisibilityAction(true);

                    // The post is not awaited, so the toast in the finally block does not wait for
                    // the server.
                    AvantagesManager.Current.DeactivateAvantagePostAsync(Id).FireAndForget();
                }
            }
            finally
            {
                // This also runs when an earlier step throws, so the flag is restored and the
                // toast is shown before the exception propagates. For a deactivatable item, this
                // is a second 250 ms delay after the one above.
                await Task.Delay(displayFooterDelay);

                _changeSeeMoreVisibilityAction(true);

                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer, DisplayStatusMessage.Severity.Warning));
            }
        }
    }
}
