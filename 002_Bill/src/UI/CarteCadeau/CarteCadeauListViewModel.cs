/*
 * Drives a gift card list screen: it loads the card list through the cache service, first from
 * cache and then from the server, and exposes the cards, formatted total balance and empty state
 * for binding. Adding a card is a chain: a network check, a CODE_128 scan modal, a PIN popup, then
 * a POST of the scanned number and PIN followed by a server reload. The fields _carteCadeauNumber
 * and _carteCadeauSecurityPinViewModel carry state from the scan to the PIN submission, so a scan
 * result must arrive before a PIN is handled. Deleting asks for confirmation, posts the deletion,
 * then reloads from the server.
 */
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.CarteCadeau;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Scan;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.CarteCadeau
{
    public class CarteCadeauListViewModel : PageViewModelCacheAware, IScanListener
    {
        #region private - members

        private string _carteCadeauNumber;

        private CarteCadeauSecurityPinViewModel _carteCadeauSecurityPinViewModel;

        /// <summary>
        /// Last response bound to the view; the server path compares fresh data against it so that
        /// identical data does not re-bind the properties.
        /// </summary>
        private CarteCadeauListResponse _carteCadeauResponse;

        private List<CarteCadeauItem> _carteCadeauItems;
        private string _soldeTotal;
        private bool _showSoldeTotalSubtitle;
        private bool _showEmptyMode;

        #endregion

        #region public - accessors

        public List<CarteCadeauItem> CarteCadeauItems
        {
            get
            {
                return _carteCadeauItems;
            }
            set
            {
                SetDataBoundProperty(ref _carteCadeauItems, value);
            }
        }

        public string SoldeTotal
        {
            get
            {
                return _soldeTotal;
            }
            set
            {
                SetDataBoundProperty(ref _soldeTotal, value);
            }
        }

        public bool ShowSoldeTotalSubtitle
        {
            get
            {
                return _showSoldeTotalSubtitle;
            }
            set
            {
                SetDataBoundProperty(ref _showSoldeTotalSubtitle, value);
            }
        }

        public bool ShowEmptyMode
        {
            get
            {
                return _showEmptyMode;
            }
            set
            {
                SetDataBoundProperty(ref _showEmptyMode, value);
            }
        }

        #endregion

        #region public - commands

        /// <summary>
        /// Each read of a command property builds a new command instance around the same private
        /// method.
        /// </summary>
        public CommandAsync AddCarteCadeauCommand
        {
            get
            {
                return new CommandAsync(AddCarteCadeauAsync);
            }
        }

        public Command<CarteCadeauItem> ShowCarteCadeauFullscreenCommand
        {
            get
            {
                return new Command<CarteCadeauItem>(ShowCarteCadeauFullscreenAsync);
            }
        }

        public Command<CarteCadeauItem> DeleteCarteCadeauCommand
        {
            get
            {
                return new Command<CarteCadeauItem>(DeleteCarteCadeau);
            }
        }

        #endregion

        /// <summary>
        /// Passes the cache-then-server loading mode and the gift card statistics module to the
        /// base class, which calls the two overrides below.
        /// </summary>
        public CarteCadeauListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.CarteCadeau)
        {
        }

        #region lifecycle

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Si pas de reseau on affiche un message
            if (!IsNetworkConnected)
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
        }

        #endregion

        #region PageViewModelCacheAware

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync(forceServerData: false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(forceServerData: true);
        }

        #endregion

        #region private utils

        /// <summary>
        /// Returns true only when it has replaced the bound properties. Returning false means
        /// nothing changed, either because no data came back or because the server data equals what
        /// is already shown.
        /// </summary>
        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            var cacheService = DependencyService.Get<CRCCacheService>();

            CarteCadeauListResponse apiResult;
            if (forceServerData)
            {
                apiResult = await cacheService.FetchAsync<CarteCadeauListResponse>(descriptor: ServiceDescriptor.GET_CARTE_CADEAU,
                                                                                   cancellationToken: ViewModelCancellationToken,
                                                                                   showLoader: false,
                                                                                   queueMode: false);

                // On the server path, a null result or one equal to the current response leaves
                // the screen untouched and returns false.
                if (apiResult == null || (_carteCadeauResponse != null && _carteCadeauResponse.IsEqualWith(apiResult)))
                    return false;
            }
            else
            {

                // The cache path is asked to auto-refresh and only rejects a null result, so a
                // cached copy is always bound even if it matches the current one.
                apiResult = await cacheService.Get<CarteCadeauListResponse>(descriptor: ServiceDescriptor.GET_CARTE_CADEAU,
                                                                            cancellationToken: ViewModelCancellationToken,
                                                                            autoRefresh: true);
                if (apiResult == null)
                    return false;
            }

            _carteCadeauResponse = apiResult;

            CarteCadeauItems = apiResult.CarteCadeauList;
            SoldeTotal = apiResult.Solde.ToGalmetroPriceString();
            // The subtitle shows only for a non-zero balance; a total of 0 still gets a formatted
            // price string but no subtitle.
            ShowSoldeTotalSubtitle = apiResult.Solde != 0;
            // Empty mode is on when the list is null or has no items.
            ShowEmptyMode = CarteCadeauItems == null || !CarteCadeauItems.Any();

            return true;
        }

        private async Task AddCarteCadeauAsync()
        {
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
                return;
            }
            // The scan permission result is passed as CanScan below, so the modal opens even when
            // scanning is refused, and the manual entry title is provided for that case.
            var result = await ScanView.CanAccessToScan();

            // Ascan Utilisateur
            // * Code128
            NavigationService.PushModal(new PageModalScanViewModel(this, new List<string> { "CODE_128" }, true, true)
            {
                Tips = TextResources.Scan_CarteCadeau_Indication,
                CanScan = result,

                TitleSaisieManuelle = TextResources.Scan_CarteCadeau_SaisieManuel
            }, false);
        }

        /// <summary>
        /// Implémentée de IScan
        /// Un code a bien étai flashé on affiche le pop de saisie du pin
        /// </summary>
        /// <param name="result"></param>
        public void GotScanResult(ScanResult result)
        {
            // The PIN popup is pushed from the pop callback, so it appears only after the scan
            // modal has closed.
            NavigationService.PopModal(false, false, () =>
            {
                // The full barcode value is kept here, and this untrimmed value is what the add
                // payload later sends.
                _carteCadeauNumber = result.BarcodeValue;


                // Check la taille du code barre si 18 on retire les 5 premier caratère.
                // Sinon on prend pas la fonction substring car il ya le risque d'une exception si arg incompatible
                if (_carteCadeauNumber.Length >= 18)
                {
                    _carteCadeauSecurityPinViewModel = new CarteCadeauSecurityPinViewModel(_carteCadeauNumber.Substring(5, 13));
                }
                else
                {
                    _carteCadeauSecurityPinViewModel = new CarteCadeauSecurityPinViewModel(_carteCadeauNumber);
                }
                // Removing the handler before adding it leaves exactly one subscription on the
                // popup view model.
                _carteCadeauSecurityPinViewModel.SecurityPinResult -= CarteCadeauSecurityPinViewModelSecurityPinResult;
                _carteCadeauSecurityPinViewModel.SecurityPinResult += CarteCadeauSecurityPinViewModelSecurityPinResult;
                NavigationService.PushPopupAsync(_carteCadeauSecurityPinViewModel).FireAndForget(null);
            });
        }

        private void CarteCadeauSecurityPinViewModelSecurityPinResult(object sender, string securityPin)
        {
            // The handler detaches itself on the first result, so one popup produces at most one
            // add request.
            _carteCadeauSecurityPinViewModel.SecurityPinResult -= CarteCadeauSecurityPinViewModelSecurityPinResult;
            CarteCadeauSecurityPinViewModelSecurityPinResult(securityPin).FireAndForget(null);
        }

        private async Task CarteCadeauSecurityPinViewModelSecurityPinResult(string securityPin)
        {
            try
            {
                // The loading flag is changed through the UI-thread helper, both here and in the
                // finally block.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                });

                // Pairs the number saved in GotScanResult with the PIN from the popup, so the
                // number reflects the most recent scan.
                AddCarteCadeauPayload payload = new AddCarteCadeauPayload(_carteCadeauNumber, securityPin);

                var getResult = await DependencyService.Get<HttpService>().Post<GenericResponse>(

                    ServiceDescriptor.AJOUT_CARTE_CADEAU,
                    payload);

                // On failure the server's own error title and message are shown with an
                // acknowledgement button, and the list is not reloaded.
                if (!getResult.IsSuccessfull())
                {
                    MessageHelper.DisplayInformation(
                        getResult.ErrorTitle,
                        getResult.ErrorMsg,
                        TextResources.CarteCadeau_Error_Compris);
                }
                else
                {
                    // A forced server load; the success toast is sent after this load completes.
                    await LoadAsync(forceServerData: true);

                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        Messenger.Default.Send(new DisplayStatusMessage(TextResources.CarteCadeau_Ajout_Toast,
                                                                        DisplayStatusMessage.Severity.Success));
                    });
                }
            }
            finally
            {
                // The finally block clears the loading flag even if the POST or the reload throws.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
            }
        }

        /// <summary>
        /// Opens the fullscreen modal with the card's barcode and formatted original balance.
        /// </summary>
        private void ShowCarteCadeauFullscreenAsync(CarteCadeauItem selectedCard)
        {
            NavigationService.PushModal(new CarteCadeauFullscreenViewModel
            {
                CardNumber = selectedCard.Barcode,
                SoldeOrigine = selectedCard.SoldeOriginFormatted
            });
        }

        private void DeleteCarteCadeau(CarteCadeauItem selectedCard)
        {
            string description = string.Empty;

            // - si la carte est expirée ou épuisée
            if (DateTime.Now > selectedCard.DateValidite || selectedCard.SoldeRestant == 0)
            {
                description = TextResources.CarteCadeau_Suppression_DescriptionExpire;
            }
            // - si la carte est active
            else
            {
                description = TextResources.CarteCadeau_Suppression_Description;
            }

            MessageHelper.DisplayConfirmation(TextResources.CarteCadeau_Suppression_Titre,
                                                  description,
                                                  response =>
                                                  {
                                                      // The delete request starts only when the user
                                                      // confirms; cancelling does nothing.
                                                      if (response)
                                                          DeleteCarteCadeauAsync(selectedCard).FireAndForget(null);
                                                  },
                                                  TextResources.Commun_PopUp_Oui,
                                                  TextResources.Commun_PopUp_Annuler);
        }

        private async Task DeleteCarteCadeauAsync(CarteCadeauItem selectedCard)
        {
            try
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                });


                DeleteCarteCadeauPayload payload = new DeleteCarteCadeauPayload()
                {
                    BarcodeNumber = selectedCard.CardNumber
                };

                // The delete response is not inspected. The list is reloaded from the server
                // whatever the outcome, and the comparison in LoadAsync leaves the screen
                // unchanged if the data did not change.
                await DependencyService.Get<HttpService>().Post<GenericResponse>(

                    ServiceDescriptor.SUPPRIMER_CARTE_CADEAU,
                    payload);

                await LoadAsync(forceServerData: true);
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
            }
        }

        #endregion



        /// <summary>
        /// Access depends only on the maintenance state of the add endpoint; the list and delete
        /// descriptors are not checked.
        /// </summary>
        public override bool CanAccessToService()
        {
            // On check la maintenance du service d'ajout de carte cadeau
            return !ServiceDescriptor.AJOUT_CARTE_CADEAU.IsInMaintenance();
        }
    }
}
