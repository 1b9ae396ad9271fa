/*
 * Backs the detail modal for one offer. On each appearance it reads the offer id from the
 * navigation parameters, looks it up in the cached offers list and fills the bound properties from
 * it. Three flags drive every button: _isAlreadyLoaded (the offer sits in the activated list),
 * _isHidden (the offer is hidden locally) and _isFromMemo. The add, hide and memo commands change
 * those flags, then re-raise the Show* properties and refresh the commands' can-execute state. A
 * scan modal reports back through GotScanResult, which checks the barcode against the offer's EAN
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Avantages;
using static Bill.Business.Models.Avantages.AvantageResponse;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using Bill.Services;
using Bill.Utils.Helpers;
using Bill.ViewModels.Compte.Incitation;
using Bill.ViewModels.Scan;
using Bill.Views.Avantages;
using Bill.Views.Compte;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages.Detail
{
    /// <summary>
    /// Implements IScanListener so the scan modal opened by CheckEanAsync can hand its result back
    /// to GotScanResult.
    /// </summary>
    public class DetailAvantagesViewModel : PageViewModelBase, IScanListener
    {
        /// <summary>
        /// Target length for scanned codes, matching EAN-13. Shorter scans are left-padded with
        /// zeros up to this length before comparison.
        /// </summary>
        private const int _eanLenth = 13;
        /// <summary>
        /// Resolved once in the constructor. It is used to drop the cached offers list after a
        /// successful add, so the next load fetches the list again.
        /// </summary>
        private readonly CRCCacheService _crcCacheService;

        /// <summary>
        /// Navigation parameter keys read in LoadDataAsync. The id key is required; the memo key is
        /// optional and parsed with Convert.ToBoolean.
        /// </summary>
        internal const string idAvantageKey = "id";
        internal const string FromListeMemoKey = "FromListeMemo";

        #region Données de l'avatage

        private string _id = null;
        private bool _canBeDeactivated = false;
        private DateTime _starDate;
        private DateTime _endDate;
        /// <summary>
        /// Set when the offer is found only among activated offers, or after a successful add;
        /// hiding resets it. It hides the add/remove button and allows the memo button.
        /// </summary>
        bool _isAlreadyLoaded = false;
        bool _isFromMemo = false;
        /// <summary>
        /// Set when AvantagesManager reports the offer hidden, or after HideBonAsync. It turns the
        /// add command into a path that shows the offer again.
        /// </summary>
        bool _isHidden = false;
        /// <summary>
        /// Read by ConditionText, ShowAddToMemoButton and both can-execute checks, so any change
        /// must be followed by the matching notifications.
        /// </summary>
        AvantageType _avantageType;

        public bool CanBeAdd
        {
            get => _canBeAdd; set => SetDataBoundProperty(ref _canBeAdd, value);
        }
        private List<string> _eanList = null;
        private bool _canBeAdd = false;

        public string Image
        {
            get => _image; set => SetDataBoundProperty(ref _image, value);
        }
        private string _image;

        public string UrlSticker
        {
            get => _urlSticker; set => SetDataBoundProperty(ref _urlSticker, value);
        }
        private string _urlSticker;


        public string ValidityLabel
        {
            get => _validityLabel; set => SetDataBoundProperty(ref _validityLabel, value);
        }
        private string _validityLabel = null;

        public string AvantageLabel
        {
            get => _avantageLabel; set => SetDataBoundProperty(ref _avantageLabel, value);
        }
        private string _avantageLabel = null;

        public string ConditionUtilisation
        {
            get => _conditionUtilisation; set => SetDataBoundProperty(ref _conditionUtilisation, value);
        }
        private string _conditionUtilisation;

        public string PerimetreUtilisation
        {
            get => _perimetreUtilisation; set => SetDataBoundProperty(ref _perimetreUtilisation, value);
        }
        private string _perimetreUtilisation;

        public string MentionsLegales
        {
            get => _mentionsLegales; set => SetDataBoundProperty(ref _mentionsLegales, value);
        }
        private string _mentionsLegales;



        public string EansFormated
        {
            get => _eansFormated; set => SetDataBoundProperty(ref _eansFormated, value);
        }
        private string _eansFormated = null;


        public string BarcodeLabel
        {
            get => _barcodeLabel; set => SetDataBoundProperty(ref _barcodeLabel, value);
        }
        private string _barcodeLabel = null;



        public string DateAvailable
        {
            get => _dateAvailable; set => SetDataBoundProperty(ref _dateAvailable, value);
        }
        private string _dateAvailable = null;

        public Color DateAvailableColor
        {
            get => _dateAvailableColor; set => SetDataBoundProperty(ref _dateAvailableColor, value);
        }
        private Color _dateAvailableColor;


        /// <summary>
        /// Empty while no list is loaded. Exactly one EAN gives the singular text; any other count,
        /// including an empty list, gives the plural. This property is computed, so LoadDataAsync
        /// raises its change by hand.
        /// </summary>
        public string ProduitEligibleTitle
        {
            get
            {
                if (_eanList == null)
                {
                    return string.Empty;
                }
                else if (_eanList != null && _eanList.Count == 1)
                {
                    return TextResources.Avantage_Detail_ProduitEligibleSingulier;
                }
                else
                {
                    return TextResources.Avantage_Detail_ProduitEligiblePluriel;
                }
            }
        }

        /// <summary>
        /// Only the BonAchat type gets the obtaining-conditions title. Every other type, including
        /// BonAchatWeko, gets the usage-conditions title.
        /// </summary>
        public string ConditionText
        {
            get
            {
                if (_avantageType != AvantageType.BonAchat)
                {
                    return TextResources.Avantage_Detail_TitreConditionUtilisation;
                }
                else
                {
                    return TextResources.Avantage_Detail_TitreConditionObtention;
                }
            }
        }

        public bool ShowAddOrRemoveButton
        {
            get { return !_isAlreadyLoaded; }
        }

        /// <summary>
        /// Shown only for an activated offer that was not opened from the memo list and is neither
        /// BonAchat nor BonAchatWeko.
        /// </summary>
        public bool ShowAddToMemoButton
        {
            get
            {
                return _isAlreadyLoaded && !_isFromMemo
                    && _avantageType != AvantageType.BonAchat
                    && _avantageType != AvantageType.BonAchatWeko;
            }
        }

        /// <summary>
        /// True when at least one of the two buttons is visible, so the view can hide the whole
        /// action area.
        /// </summary>
        public bool ShowActionButtons => ShowAddOrRemoveButton || ShowAddToMemoButton;

        #endregion
        #region Commands



        /// <summary>
        /// Created once in the constructor so their can-execute lambdas can be re-queried through
        /// ChangeCanExecute. The commands below are rebuilt on every property read.
        /// </summary>
        public CommandAsync AddToCardCommand
        {
            get;
            set;
        }


        public CommandAsync HideBonCommand
        {
            get;
            set;
        }


        public CommandAsync CheckEanCommand => new CommandAsync(CheckEanAsync);

        public CommandAsync AddToMemoCommand => new CommandAsync(AddToMemo);

        /// <summary>
        /// The close button of the detail modal.
        /// </summary>
        public Command GoBackCommand => new Command(() => NavigationService.PopModal());
        #endregion

        public DetailAvantagesViewModel() : base(StatisticsInfo.Modules.AvantageDetail)
        {
            _crcCacheService = DependencyService.Get<CRCCacheService>(DependencyFetchTarget.GlobalInstance);
            // && binds tighter than ||. The command is enabled when the offer is not activated and
            // is addable (or is an InfopaysEan or Fidelite offer), or when it is a hidden
            // Reduction offer. Example: a hidden Reduction with _isAlreadyLoaded false passes
            // through the second clause.
            AddToCardCommand = new CommandAsync(AddToCardAsync, () =>
            {
                return !_isAlreadyLoaded && (_canBeAdd || _avantageType == AvantageType.InfopaysEan || _avantageType == AvantageType.Fidelite) ||
                _isHidden && _avantageType == AvantageType.Reduction;
            });

            // Hiding is offered only for an offer that is not activated, has already started
            // (start date not after now) and is not already hidden.
            HideBonCommand = new CommandAsync(HideBonAsync, () =>
            {
                return !_isAlreadyLoaded && _starDate <= DateTime.Now && !_isHidden;
            });
        }

        /// <summary>
        /// Reloads on every appearance, so the flags and bound values are rebuilt each time the
        /// page shows.
        /// </summary>
        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        async Task LoadDataAsync()
        {
            try
            {
                IsLoading = true;
                IsLoaded = false;

                // id de l'avantage
                var idAvantageParameter = Parameters.FirstOrDefault(parameter => parameter.Key == idAvantageKey);
                // Without an id nothing is loaded. The finally block still clears IsLoading and
                // sets IsLoaded, as it does for every early return below.
                if (idAvantageParameter.Value == null)
                {
                    return;
                }

                string fromListeMemo = Parameters.FirstOrDefault(parameter => parameter.Key == FromListeMemoKey)?.Value;
                _isFromMemo = fromListeMemo != null && Convert.ToBoolean(fromListeMemo);

                // Served from the CRC cache when present, otherwise fetched under the view model's
                // cancellation token. A null response stops the load.
                var response = await DependencyService.Get<CRCCacheService>(DependencyFetchTarget.GlobalInstance)
                        .GetOrFetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);


                if (response == null)
                {
                    return;
                }

                // Activable offers are searched first. An offer found only in the activated list
                // is marked as already loaded. If both searches miss, the method returns just
                // below.
                var avantage = response.AvantagesActivable.FirstOrDefault(bon => bon.Id == idAvantageParameter.Value);
                if (avantage == null)
                {
                    avantage = response.AvantagesActivated.FirstOrDefault(bon => bon.Id == idAvantageParameter.Value);
                    _isAlreadyLoaded = true;
                }

                if (avantage == null)
                {
                    return;
                }

                // A hidden offer counts as not loaded even if it sits in the activated list, so
                // the add command can show it again.
                if(await AvantagesManager.Current.IsAvantageHiddenAsync(avantage))
                {
                    _isAlreadyLoaded = false;
                    _isHidden = true;
                }

                _id = avantage.Id;
                UrlSticker =  avantage.UrlSticker;
                AvantageLabel = avantage.Title;
                ConditionUtilisation = avantage.ConditionsUtilisation;
                PerimetreUtilisation = avantage.PerimetreUtilisation;
                MentionsLegales = avantage.MentionsLegales;
                BarcodeLabel = avantage.BarcodeLabel;

                DateAvailable = String.Format(TextResources.Avantage_Detail_Date,
                    avantage.StartDate.ToFormattedShortDate(true, true),
                    avantage.EndDate.ToFormattedShortDate(true, true));

                // Black once the start date has passed. An offer still to come gets the primary
                // colour from the application resources.
                DateAvailableColor = avantage.StartDate < DateTime.Now ? Color.Black : (Color)Application.Current.Resources["TormeliaPrimaryColor"];

                CanBeAdd = avantage.CanBeAdded;

                // Set only for a non-empty list; for example ["A","B"] gives "A, B". Otherwise the
                // property keeps its previous value.
                if (avantage.EanList != null && avantage.EanList.Any())
                {
                    EansFormated = String.Join(", ", avantage.EanList);
                }

                // These fields feed the computed properties and the can-execute checks, so they
                // must be set before the notifications and ChangeCanExecute calls below.
                _eanList = avantage.EanList;
                _canBeDeactivated = avantage.CanBeDeactivated;
                _starDate = avantage.StartDate;
                _endDate = avantage.EndDate;
                _avantageType = avantage.Type;

                OnPropertyChanged("ConditionText");
                OnPropertyChanged("ProduitEligibleTitle");

                if (avantage.Type == AvantageType.BonAchat || avantage.Type == AvantageType.Reduction)
                {
                    Image = "avantage_reduction_illustration";
                }
                else if (avantage.Type == AvantageType.BonAchatWeko)
                {
                    // For BonAchatWeko, the label and illustration depend on the origin and
                    // overwrite the title set above. An unlisted origin keeps the title and leaves
                    // Image unchanged.
                    switch(avantage.BonAchatOrigine)
                    {
                        case BonAchatType.Weko:
                            AvantageLabel = "Bon d'achat Weko";
                            Image = "avantage_illustration_weko";
                            break;
                        case BonAchatType.Grattage:
                            AvantageLabel = "Bon d'achat Grattage";
                            Image = "avantage_illustration_grattage";
                            break;
                        case BonAchatType.Tombola:
                            AvantageLabel = "Bon d'achat Tombola";
                            Image = "avantage_illustration_tombola";
                            break;
                        case BonAchatType.InfopaysManuel:
                            AvantageLabel = "Bon d'achat";
                            Image = "avantage_illustration_papier";
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Other types show the product image URL carried by the offer.
                    Image = avantage.UrlImageProduit;
                }    

                // The Show* properties and the commands' enabled state are computed from the
                // fields, so they are refreshed only after every field is set.
                OnPropertyChanged("ShowAddOrRemoveButton");
                OnPropertyChanged("ShowAddToMemoButton");
                OnPropertyChanged("ShowActionButtons");

                AddToCardCommand.ChangeCanExecute();
                HideBonCommand.ChangeCanExecute();
            }
            finally
            {
                IsLoading = false;
                IsLoaded = true;
            }

        }    

        /// <summary>
        /// Three paths. No account opens the loyalty-card popup. A hidden offer is shown again.
        /// Otherwise the offer is activated through AddAvantagePostAsync with false.
        /// </summary>
        async Task AddToCardAsync()
        {
            if(AppContext.Context.CurrentAccount == null)
            {
                var incitationPopup = new IncitationFidInputViewModel();
                await NavigationService.PushPopupAsync(incitationPopup);
                return;
            }

            if (_isHidden)
            {
                // In Xamarin.Essentials, values up to ConstrainedInternet mean no full internet
                // access. In that case the offer is only shown again locally and reported as
                // added, with no server call and no cache purge.
                if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
                {
                    //Affiche le bon
                    await AvantagesManager.Current.ShowAvantagesAsync(_id);
                    _isHidden = false;
                    _isAlreadyLoaded = true;

                    //refait l'etat
                    OnPropertyChanged("ShowAddOrRemoveButton");
                    OnPropertyChanged("ShowAddToMemoButton");
                    OnPropertyChanged("ShowActionButtons");

                    AddToCardCommand.ChangeCanExecute();
                    HideBonCommand.ChangeCanExecute();

                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout,
                            DisplayStatusMessage.Severity.Success));
                    return;
                }
                IsLoading = true;

                // Appel du WS ajoutBon; a rejected call stops here
                if (_canBeAdd)
                {
                    // Only addable offers are posted, with the second argument true. Others go
                    // straight to being shown again.
                    var addResponse = await AvantagesManager.Current.AddAvantagePostAsync(_id, true);
                    if (addResponse == null || !addResponse.IsSuccessful)
                    {
                        IsLoading = false;
                        return;
                    }
                }

                IsLoading = false;

                //On reoffre le bon
                await AvantagesManager.Current.ShowAvantagesAsync(_id);


                //On supprime le cache de liste des bon
                await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                _isAlreadyLoaded = true;
                UpdateViewFromAdd();
            }
            else
            {
                // Without full internet, activation is not attempted. A no-network warning is
                // shown and the state stays unchanged.
                if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoNetWork, 
                        DisplayStatusMessage.Severity.Warning));                    
                    return;
                }

                IsLoading = true;

                // Appel du WS ajoutBon
                var response = await AvantagesManager.Current.AddAvantagePostAsync(_id, false);

                // A null response counts as failure. On failure nothing else happens: no message
                // is shown and the flags stay as they were.
                var res = response != null && response.IsSuccessful;

                IsLoading = false;

                if (res)
                {
                    // A counter stored as a string in CacheService; a missing key counts as 0.
                    var bonAchatAlreadyActidvatedString = CacheService.Current.GetStringValueIfExist("BonAchatAlreadyActivated");
                    int bonAchatAlreadyActidvatedInt = bonAchatAlreadyActidvatedString == null ? 0 : int.Parse(bonAchatAlreadyActidvatedString);
                    if (_avantageType == AvantageType.BonAchat || _avantageType == AvantageType.BonAchatWeko)
                    {
                        // For a voucher with a future start date, the future-activation popup
                        // shows only while its flag key is absent; the flag is then stored. Later
                        // future vouchers fall through to the counted popup. Example: a missing
                        // counter reads 0, the popup shows and 1 is stored; after the third
                        // display the counter holds 3 and the popup stops.
                        if (_starDate > DateTime.Now && CacheService.Current.GetStringValueIfExist("BonAchatFuturAlreadyActivated") == null)
                        {
                            MessageHelper.DisplayInformation(TextResources.Avantage_AjoutFutur_Titre,
                                String.Format(TextResources.Avantage_AjoutFutur_Message, _starDate.ToFormattedShortDate(true, true)),
                                    TextResources.BonAchat_Ajout_Confirmation, null);


                            CacheService.Current.AddValueString("BonAchatFuturAlreadyActivated", true);
                        }
                        else
                        {
                            if (bonAchatAlreadyActidvatedInt < 3)
                            {


                                MessageHelper.DisplayInformation(TextResources.Avantage_Ajout_Titre,
                                    TextResources.Avantage_Ajout_Message, TextResources.BonAchat_Ajout_Confirmation, null);

                                bonAchatAlreadyActidvatedInt++;
                                CacheService.Current.AddValueString("BonAchatAlreadyActivated", bonAchatAlreadyActidvatedInt);

                            }
                        }
                    }

                    // Dropping the cached list forces the next LoadDataAsync to fetch the new
                    // activated state rather than the cached one.
                    await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                    _isAlreadyLoaded = true;

                    UpdateViewFromAdd();
                }

            }
        }

        /// <summary>
        /// Shared ending for both add paths. It refreshes visibility and commands, shows the
        /// success toast, then calls SendAddAvantageSuccesSignal on AvantagesManager.
        /// </summary>
        void UpdateViewFromAdd()
        {
            OnPropertyChanged("ShowAddOrRemoveButton");
            OnPropertyChanged("ShowAddToMemoButton");
            OnPropertyChanged("ShowActionButtons");

            AddToCardCommand.ChangeCanExecute();
            HideBonCommand.ChangeCanExecute();
            Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout,
                            DisplayStatusMessage.Severity.Success));

            AvantagesManager.Current.SendAddAvantageSuccesSignal();
        }

        /// <summary>
        /// Server deactivation runs only for an activated, deactivatable offer with full internet.
        /// Once past the account check, the finally block hides the offer locally and updates the
        /// state in every case, including after the no-network return or a thrown call.
        /// </summary>
        async Task HideBonAsync()
        {
            if (AppContext.Context.CurrentAccount == null)
            {
                var incitationPopup = new IncitationFidInputViewModel();
                await NavigationService.PushPopupAsync(incitationPopup);
                return;
            }

            try
            {
                if (_isAlreadyLoaded && _canBeDeactivated)
                {
                    if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
                    {
                        return;
                    }
                    IsLoading = true;
                    await AvantagesManager.Current.DeactivateAvantagePostAsync(_id);
                    IsLoading = false;
                }
            }
            finally
            {
                // Runs even after the early return above, so the offer is hidden locally whether
                // or not the server deactivation happened.
                await AvantagesManager.Current.HideAvantagesAsync(_id);
                _isHidden = true;
                _isAlreadyLoaded = false;
                OnPropertyChanged("ShowAddOrRemoveButton");
                OnPropertyChanged("ShowAddToMemoButton");
                OnPropertyChanged("ShowActionButtons");

                AddToCardCommand.ChangeCanExecute();
                HideBonCommand.ChangeCanExecute();
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer,
                            DisplayStatusMessage.Severity.Warning));
            }
        }

        /// <summary>
        /// Stores the offer in the memo list with its id, end date and current store name. The
        /// success toast shows only when AddAsync returns true.
        /// </summary>
        async Task AddToMemo()
        {
            var meta = new ExpMemoMetadata("Bon", _id, _endDate, AppContext.Context.CurrentMagasin.Name);
            var res = await ListeMemoManager.Shared.AddAsync(AvantageLabel, expressionMemoPayload: meta);
            if (res)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Cellule_MemoOK,
                    DisplayStatusMessage.Severity.Success));
            }
        }

        /// <summary>
        /// The permission result is passed to the modal as CanScan rather than blocking it. The
        /// modal is limited to EAN_13 and allows manual entry.
        /// </summary>
        async Task CheckEanAsync()
        {
            var canScan = await ScanHelper.CanAccessToScan();
            NavigationService.PushModal(new PageModalScanViewModel(this, new List<String> { "EAN_13" }, true, true, true)
            {
                SaisieManuelle = true,
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                CanScan = canScan
            });
        }

        /// <summary>
        /// The comparison runs after the modal's pop animation finishes, so the toast or error
        /// dialog appears over this page.
        /// </summary>
        public void GotScanResult(ScanResult result)
        {
            NavigationService.PopModal(actionAnimationFinish: () =>
            {
                var scannedEntry = result.BarcodeValue;
                // Padding only runs when the list has entries, so a scan against an offer with no
                // eligible products (or no list) shows nothing at all.
                if (_eanList != null && _eanList.Any())
                {
                    // Example: "12345678" becomes "0000012345678", and a 13-character value stays
                    // unchanged. Longer values are not trimmed, so they can only match an
                    // identical list entry.
                    while (scannedEntry.Length < _eanLenth)
                    {
                        scannedEntry = "0" + scannedEntry;
                    }

                    DisplayScanResult(_eanList.Any(ean => ean == scannedEntry));
                }
            });
        }

        /// <summary>
        /// A match gives a success toast; a miss gives an error dialog.
        /// </summary>
        void DisplayScanResult(bool isSuccess)
        {
            if (isSuccess)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Scan_DescriptionPopUp,
                    DisplayStatusMessage.Severity.Success));
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Coupon_Scan_ErreurPopUp);
            }
        }
    }
}
