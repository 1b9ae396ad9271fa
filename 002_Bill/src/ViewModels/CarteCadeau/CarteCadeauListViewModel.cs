/*
 * Lists the user's gift cards and their total balance. From here a card can be added by scan or
 * manual entry plus a 4-character PIN, deleted after confirmation, or opened full screen.
 * LoadAsync runs on appearing, on pull-to-refresh and after each add or delete; it replaces the
 * whole item collection and recomputes the total and the empty state. Adding is a chain:
 * AddCarteCadeauAsync opens the scan modal with this page as listener, GotScanResult stores the
 * barcode and opens the PIN popup, and the popup's event posts the add request with the stored
 * barcode. Each item gets this page's delete and fullscreen commands, so its cell actions run
 * here.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.CarteCadeau;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Services.StoreReview;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.Services;
using Bill.Utils.Helpers;
using Bill.ViewModels.CarteCadeau.Item;
using Bill.ViewModels.Scan;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.CarteCadeau
{
    public class CarteCadeauListViewModel : PageViewModelBase, IScanListener
    {
        /// <summary>
        /// Holds the full barcode from the last scan between GotScanResult and the PIN event; the
        /// add request reads it from here.
        /// </summary>
        private string _carteCadeauNumber;

        /// <summary>
        /// Kept so the PIN handler can unsubscribe from the popup that raised it.
        /// </summary>
        private CarteCadeauSecurityPinViewModel _carteCadeauSecurityPinViewModel;

        private decimal _soldeTotal;

        private bool _showSoldeTotalSubtitle;

        private bool _showEmptyMode;

        public decimal SoldeTotal
        {
            get => _soldeTotal;
            set => SetDataBoundProperty(ref _soldeTotal, value);
        }

        public bool ShowSoldeTotalSubtitle
        {
            get => _showSoldeTotalSubtitle;
            set => SetDataBoundProperty(ref _showSoldeTotalSubtitle, value);
        }

        public bool IsEmptyModeVisible
        {
            get => _showEmptyMode;
            set => SetDataBoundProperty(ref _showEmptyMode, value);
        }

        /// <summary>
        /// These command properties build a new instance on each read. Items capture whichever
        /// instances existed when LoadAsync created them.
        /// </summary>
        public CommandAsync AddCarteCadeauCommand => new CommandAsync(AddCarteCadeauAsync);

        public Command<CarteCadeauItemViewModel> ShowCarteCadeauFullscreenCommand => new Command<CarteCadeauItemViewModel>(ShowCarteCadeauFullscreen);

        public Command<CarteCadeauItemViewModel> DeleteCarteCadeauCommand => new Command<CarteCadeauItemViewModel>(DeleteCarteCadeau);

        public ObservableRangeCollection<CarteCadeauItemViewModel> CarteCadeauItems { get; } = new ObservableRangeCollection<CarteCadeauItemViewModel>();

        public CarteCadeauListViewModel()
            : base(StatisticsInfo.Modules.CarteCadeau)
        {
            // Pull-to-refresh reloads the list and then clears IsRefreshing, whether or not the
            // load succeeded.
            RefreshCommand = new Command(async () =>
            {
                await RefreshAsync();
            });
        }

        private async Task RefreshAsync()
        {
            await LoadAsync();
            ThreadHelper.InvokeOnUIThread(delegate
            {
                base.IsRefreshing = false;
            });
        }

        public Command RefreshCommand { get; set; }

        public override async Task OnAppearingAsync()
        {
            // IsLoading is raised before the load; every return path of LoadAsync clears it again.
            base.IsLoading = true;
            await LoadAsync();
        }

        private async Task<bool> LoadAsync()
        {
            // When offline no request is sent. The page is marked loaded with no data and a
            // warning is shown.
            if (!base.IsNetworkConnected)
            {
                NoConnectionNoData = true;
                base.IsLoading = false;
                base.IsLoaded = true;
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.ERROR, DisplayStatusMessage.Severity.WARNING));
                return false;
            }
            CarteCadeauListResponse carteCadeauListResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<CarteCadeauListResponse>(ServiceDescriptor.GET_CARTE_CADEAU, ViewModelCancellationToken);
            // A null response is handled like a failed one. The items already shown stay in place.
            if (carteCadeauListResponse == null || !carteCadeauListResponse.IsSuccessful)
            {
                base.IsLoading = false;
                base.IsLoaded = true;
                // A fetch cancelled because the screen was left shows no error.
                if (!ViewModelCancellationToken.IsCancellationRequested)
                    Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.ERROR, DisplayStatusMessage.Severity.WARNING));
                return false;
            }
            // A null card list from the server becomes an empty list, so ReplaceRange still clears
            // the old items.
            List<CarteCadeauItemViewModel> listToDisplay = carteCadeauListResponse.CarteCadeauList?.Select((CarteCadeauItemResponse carteCadeauItemResponse) => new CarteCadeauItemViewModel(carteCadeauItemResponse, DeleteCarteCadeauCommand, ShowCarteCadeauFullscreenCommand)).ToList() ?? new List<CarteCadeauItemViewModel>();
            CarteCadeauItems.ReplaceRange(listToDisplay);
            SoldeTotal = carteCadeauListResponse.Solde;
            // Any nonzero total, including a negative one, shows the subtitle.
            ShowSoldeTotalSubtitle = carteCadeauListResponse.Solde != 0m;
            // CarteCadeauItems is assigned once at construction and never set to null, so in
            // practice this depends only on whether the list is empty.
            IsEmptyModeVisible = CarteCadeauItems == null || !CarteCadeauItems.Any();
            base.IsLoading = false;
            base.IsLoaded = true;
            return true;
        }

        private async Task AddCarteCadeauAsync()
        {
            if (!base.IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.ERROR, DisplayStatusMessage.Severity.WARNING));
                return;
            }
            // The scan modal opens either way; canScan only sets its CanScan flag.
            bool canScan = await ScanHelper.CanAccessToScan();
            // Only CODE_128 barcodes are requested, and this page is passed as the IScanListener
            // that receives GotScanResult.
            base.NavigationService.PushModal(new PageModalScanViewModel(this, new List<string> { "CODE_128" })
            {
                Tips = TextResources.Scan_CarteCadeau_Indication,
                CanScan = canScan,
                TitleSaisieManuelle = TextResources.Scan_CarteCadeau_SaisieManuel
            });
        }

        public void GotScanResult(ScanResult result)
        {
            // The barcode is handled in the pop animation's completion callback, so the PIN popup
            // is pushed only after the scan modal is gone.
            NavigationService.PopModal(animated: false, actionAnimationFinish: delegate
            {
                _carteCadeauNumber = result.BarcodeValue;
                // The popup is given the card number extracted from the barcode for display, while
                // _carteCadeauNumber keeps the full barcode for the request.
                _carteCadeauSecurityPinViewModel = new CarteCadeauSecurityPinViewModel(CarteCadeauItemViewModel.GetCardNumberFromBarCode(_carteCadeauNumber));
                // Removing the handler before adding it keeps a single subscription on this popup.
                _carteCadeauSecurityPinViewModel.SecurityPinResult -= CarteCadeauSecurityPinViewModelSecurityPinResult;
                _carteCadeauSecurityPinViewModel.SecurityPinResult += CarteCadeauSecurityPinViewModelSecurityPinResult;
                NavigationService.PushPopupAsync(_carteCadeauSecurityPinViewModel).FireAndForget();
            });
        }

        private void CarteCadeauSecurityPinViewModelSecurityPinResult(object sender, string securityPin)
        {
            // The handler unsubscribes on the first result, so one validation sends at most one
            // add request.
            _carteCadeauSecurityPinViewModel.SecurityPinResult -= CarteCadeauSecurityPinViewModelSecurityPinResult;
            // The handler is synchronous, so the async work is started and not awaited.
            CarteCadeauSecurityPinViewModelSecurityPinResult(securityPin).FireAndForget();
        }

        private async Task CarteCadeauSecurityPinViewModelSecurityPinResult(string securityPin)
        {
            try
            {
                // IsLoading changes are marshalled to the UI thread here and in the finally block.
                ThreadHelper.InvokeOnUIThread(delegate
                {
                    base.IsLoading = true;
                });
                AddCarteCadeauPayload addCarteCadeauPayload = new AddCarteCadeauPayload(_carteCadeauNumber, securityPin);
                GenericResponse genericResponse = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.AJOUT_CARTE_CADEAU, addCarteCadeauPayload);
                // On failure the server's own title and message are shown and the list is not
                // reloaded.
                if (!genericResponse.IsSuccessful)
                {
                    MessageHelper.DisplayInformation(genericResponse.ErrorTitle, genericResponse.ErrorMsg, TextResources.CarteCadeau_Error_Compris);
                }
                else
                {
                    // The list is reloaded before the success toast, and the store review request
                    // is queued after it. LoadAsync also clears IsLoading; the finally block
                    // clears it once more.
                    await LoadAsync();
                    ThreadHelper.InvokeOnUIThread(delegate
                    {
                        Messenger.Default.Send(new DisplayStatusMessage(TextResources.CarteCadeau_Ajout_Toast, DisplayStatusMessage.Severity.SUCCESS));
                        ThreadHelper.InvokeOnUIThreadAsync(() => DependencyService.Get<StoreReviewClient>().RequestForReviewAsync()).FireAndForget();
                    });
                }
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(delegate
                {
                    base.IsLoading = false;
                });
            }
        }

        private void ShowCarteCadeauFullscreen(CarteCadeauItemViewModel selectedCard)
        {
            // The fullscreen page takes the item's values as they are when it is tapped, including
            // whether the number is currently shown.
            CarteCadeauFullscreenViewModel destinationPage = new CarteCadeauFullscreenViewModel(selectedCard.Barcode, selectedCard.FormatedCardNumber, selectedCard.SoldeOrigin, selectedCard.IsCardNumberVisible);
            NavigationService.PushModal(destinationPage);
        }

        private void DeleteCarteCadeau(CarteCadeauItemViewModel selectedCard)
        {
            // Only the confirming button, whose callback receives true, starts the deletion.
            MessageHelper.DisplayConfirmation(TextResources.CarteCadeau_Suppression_Titre, selectedCard.DeleteTexte, delegate (bool response)
            {
                if (response)
                {
                    DeleteCarteCadeauAsync(selectedCard).FireAndForget();
                }
            }, TextResources.Commun_PopUp_Oui, TextResources.Commun_PopUp_Annuler);
        }

        private async Task DeleteCarteCadeauAsync(CarteCadeauItemViewModel selectedCard)
        {
            try
            {
                ThreadHelper.InvokeOnUIThread(delegate
                {
                    base.IsLoading = true;
                });
                DeleteCarteCadeauPayload deleteCarteCadeauPayload = new DeleteCarteCadeauPayload
                {
                    BarcodeNumber = selectedCard.CardNumber
                };
                // The delete response is not checked. The list is reloaded either way, so a failed
                // delete shows up as the card still being listed.
                await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SUPPRIMER_CARTE_CADEAU, deleteCarteCadeauPayload);
                await LoadAsync();
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(delegate
                {
                    base.IsLoading = false;
                });
            }
        }

        /// <summary>
        /// Access to the screen depends only on whether the add-card service is in maintenance.
        /// </summary>
        public override bool CanAccessToService()
        {
            return ServiceDescriptor.AJOUT_CARTE_CADEAU.IsInMaintenance() == false;
        }
    }
}
