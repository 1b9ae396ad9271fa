/*
 * Represents one activated avantage in the list. It sets the validity text and colour, lets the
 * user scan or type a product barcode and reports whether it matches one of the avantage's EANs.
 * It also handles removing the avantage from the list. Removal hides the see-more footer, plays
 * the view's animation, hides the avantage through AvantagesManager and asks the parent list to
 * drop the item. A server deactivation is posted only when the avantage allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using Bill.Services;
using Bill.Utils.Helpers;
using Bill.ViewModels.Avantages.Item;
using Bill.ViewModels.Scan;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages.Activated.Item
{
    public class AvantageActivatedItemViewModel : AvantagesItemViewModelBase, IScanListener
    {
        #region private members
        /// <summary>
        /// Scanned values shorter than this are left-padded with zeros, e.g. the 11 digits
        /// 12345678901 become 0012345678901 before comparison.
        /// </summary>
        private const int _eanLenth = 13;
        private List<string> _eanList;
        private bool _canBeDeactivated;
        private Func<AvantageActivatedItemViewModel, int> _removeItemAction;
        private Action<bool> _changeSeeMoreVisibilityAction;
        #endregion

        #region Public Properties
        public Color ValidityTextColor { get; private set; } = Color.Black;
        /// <summary>
        /// True only when the EAN list is non-null and non-empty; it is also the CanExecute of
        /// CheckEanCommand.
        /// </summary>
        public bool Haseans { get; }
        #endregion

        #region Commands
        public CommandAsync DeactivateBonCommand => new CommandAsync(DeactivateBonAsync);

        public CommandAsync CheckEanCommand { get; set; }
        #endregion

        #region Actions
        /// <summary>
        /// Set by the view; DeactivateBonAsync awaits it directly, so it must be assigned before
        /// the deactivate command runs.
        /// </summary>
        public Func<Task> DeactivateAvantageAnimationAsync { get; internal set; }
        #endregion

        #region CST
        public AvantageActivatedItemViewModel(AvantageResponse avantageResponse, bool isNew, Action<bool> showLoading, Func<AvantageActivatedItemViewModel, int> removeItemAction, Action<bool> changeSeeMoreVisibilityAction)
            : base(avantageResponse, isNew, showLoading)
        {
            _eanList = avantageResponse.EanList;
            _canBeDeactivated = avantageResponse.CanBeDeactivated;
            _removeItemAction = removeItemAction;
            _changeSeeMoreVisibilityAction = changeSeeMoreVisibilityAction;
            Haseans = avantageResponse.EanList != null && avantageResponse.EanList.Any();

            SetValidityInfo(avantageResponse);
            CheckEanCommand = new CommandAsync(CheckEanAsync, () => Haseans);
        }
        #endregion

        #region private methods
        /// <summary>
        /// When not expiring soon, a started avantage shows its end date, while a future one shows
        /// its start date in the primary colour and italic font. When expiring soon, only the
        /// colour changes.
        /// </summary>
        private void SetValidityInfo(AvantageResponse avantage)
        {
            if (IsExpireSoon == false)
            {
                if (avantage.StartDate < DateTime.Now)
                {
                    ValidityLabel = string.Format(
                        TextResources.Avantage_Activable_Disponibiliter, avantage.EndDate.ToFormattedShortDate(true, true));
                }
                else
                {
                    ValidityLabel = string.Format(
                        TextResources.Avantage_Activable_DisponibiliterFutur, avantage.StartDate.ToFormattedShortDate(true, true));
                    ValidityTextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                    ValidityFontFamily = (string)Application.Current.Resources["ItalicFont"];
                }
            }
            else
            {
                // For example, DaysDelta 1 or less gives red and 3 gives the secondary colour.
                ValidityTextColor = DaysDelta <= 1
                    ? Color.Red
                    : (Color)Application.Current.Resources["TormeliaSecondaryColor"];
            }
        }

        /// <summary>
        /// The scan page opens even without scan access, with CanScan reflecting it and manual
        /// entry enabled; only EAN-13 is requested.
        /// </summary>
        private async Task CheckEanAsync()
        {
            bool canAccessToScan = await ScanHelper.CanAccessToScan();
            navigationService.PushModal(new PageModalScanViewModel(this, new List<string>() { "EAN_13" }, true, true, true)
            {
                SaisieManuelle = true,
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                CanScan = canAccessToScan
            });
        }

        /// <summary>
        /// Scan callback from PageModalScanViewModel; the comparison runs only after the modal's
        /// close animation finishes.
        /// </summary>
        public void GotScanResult(ScanResult result)
        {
            navigationService.PopModal(actionAnimationFinish: () =>
                          {
                              string scannedEntry = result.BarcodeValue;
                              // An empty EAN list shows no message at all.
                              if (_eanList.Any())
                              {
                                  while (scannedEntry.Length < _eanLenth)
                                  {
                                      scannedEntry = "0" + scannedEntry;
                                  }
                                  // An exact string match against any listed EAN shows the success
                                  // toast, otherwise the error popup.
                                  DisplayScanResult(_eanList.Any(ean => ean == scannedEntry));
                              }
                          });
        }

        void DisplayScanResult(bool isSuccess)
        {
            if (isSuccess)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Scan_DescriptionPopUp, DisplayStatusMessage.Severity.Success));
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Coupon_Scan_ErreurPopUp);
            }
        }

        private async Task DeactivateBonAsync()
        {
            var displayFooterDelay = TimeSpan.FromMilliseconds(250);
            try
            {
                // The footer is hidden while the item animates out and the list shrinks.
                _changeSeeMoreVisibilityAction(false);

                await DeactivateAvantageAnimationAsync();
                await AvantagesManager.Current.HideAvantagesAsync(Id);
                // The item leaves the parent list right after the local hide, before any server
                // call.
                _removeItemAction(this);
                // Only deactivatable avantages are posted to the server, without waiting for the
                // reply; others are only hidden locally.
                if (_canBeDeactivated)
                {
                    await Task.Delay(displayFooterDelay);
                    _changeSeeMoreVisibilityAction(true);
                    AvantagesManager.Current.DeactivateAvantagePostAsync(Id).FireAndForget();
                }
            }
            finally
            {
                await Task.Delay(displayFooterDelay);
                _changeSeeMoreVisibilityAction(true);
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer, DisplayStatusMessage.Severity.Warning));
            }
        }
        #endregion

    }
}
