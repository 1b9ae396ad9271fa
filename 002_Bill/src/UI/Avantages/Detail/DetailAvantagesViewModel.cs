/*
 * Shows the detail of one offer and lets the user add it to their card, hide it, put it in their
 * memo list or check a product barcode against it. Each time the page appears, LoadDataAsync reads
 * the offer list through the cache service, finds the offer whose id came in the navigation
 * parameters, and fills the bound properties. Three flags drive the computed button visibilities
 * and the CanExecute tests of both stored commands: _isAlreadyLoaded, _isHidden and _avantageType.
 * Every step that changes them then raises change notifications and calls ChangeCanExecute. After
 * a successful server-backed add, the cached list is deleted. Scanning goes through a modal page
 * that calls back GotScanResult on this view model as its listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Avantages;
using static Bill.Models.Avantages.AvantageResponse;
using Bill.Models.Liste;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Compte.Incitation;
using Bill.UI.Scan;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;

namespace Bill.UI.Avantages.Detail
{
    public class DetailAvantagesViewModel : PageViewModelBase, IScanListener
    {
        /// <summary>
        /// Length that scanned codes are padded to with leading zeros before they are compared with
        /// the offer's EAN list.
        /// </summary>
        private const int _eanLenth = 13;

        /// <summary>
        /// Resolved from DependencyService in the constructor; read and cleared under the
        /// ServiceDescriptor.LISTE_AVANTAGES key.
        /// </summary>
        readonly CRCCacheService _crcCacheService;

        /// <summary>
        /// Navigation parameter keys read by LoadDataAsync: the offer id, and an optional boolean
        /// text telling whether the page was opened from the memo list.
        /// </summary>
        internal const string idAvantageKey = "id";
        internal const string FromListeMemoKey = "FromListeMemo";

        private string _id;
        private bool _canBeDeactivated;
        private DateTime _starDate;
        private DateTime _endDate;

        /// <summary>
        /// True when the offer was found among activated offers and is not hidden, false for
        /// activable or hidden ones; set to true after an add and to false after a hide.
        /// </summary>
        private bool _isAlreadyLoaded;
        private bool _isFromMemo;
        /// <summary>
        /// True when AvantagesManager reports the offer as hidden on this device, or after
        /// HideBonAsync has run.
        /// </summary>
        private bool _isHidden;

        private AvantageType _avantageType;

        /// <summary>
        /// Kept from the loaded offer for the eligible-products title and for matching scanned
        /// codes; may be null.
        /// </summary>
        private List<string> _eanList;

        private bool _canBeAdd;
        private string _image;
        private string _urlSticker;
        private string _validityLabel;
        private string _avantageLabel;
        private string _conditionUtilisation;
        private string _perimetreUtilisation;
        private string _mentionsLegales;
        private string _eansFormated;
        private string _barcodeLabel;
        private string _dateAvailable;
        private Color _dateAvailableColor;

        public bool CanBeAdd
        {
            get => _canBeAdd;
            set => SetDataBoundProperty(ref _canBeAdd, value, false);
        }
        public string Image
        {
            get => _image;
            set => SetDataBoundProperty(ref _image, value, false);
        }
        public string UrlSticker
        {
            get => _urlSticker;
            set => SetDataBoundProperty(ref _urlSticker, value, false);
        }
        public string ValidityLabel
        {
            get => _validityLabel;
            set => SetDataBoundProperty(ref _validityLabel, value, false);
        }
        public string AvantageLabel
        {
            get => _avantageLabel;
            set => SetDataBoundProperty(ref _avantageLabel, value, false);
        }
        public string ConditionUtilisation
        {
            get => _conditionUtilisation;
            set => SetDataBoundProperty(ref _conditionUtilisation, value, false);
        }
        public string PerimetreUtilisation
        {
            get => _perimetreUtilisation;
            set => SetDataBoundProperty(ref _perimetreUtilisation, value, false);
        }
        public string MentionsLegales
        {
            get => _mentionsLegales;
            set => SetDataBoundProperty(ref _mentionsLegales, value, false);
        }
        public string EansFormated
        {
            get => _eansFormated;
            set => SetDataBoundProperty(ref _eansFormated, value, false);
        }
        public string BarcodeLabel
        {
            get => _barcodeLabel;
            set => SetDataBoundProperty(ref _barcodeLabel, value, false);
        }
        public string DateAvailable
        {
            get => _dateAvailable;
            set => SetDataBoundProperty(ref _dateAvailable, value, false);
        }
        public Color DateAvailableColor
        {
            get => _dateAvailableColor;
            set => SetDataBoundProperty(ref _dateAvailableColor, value, false);
        }
        /// <summary>
        /// A null list gives an empty title, exactly one EAN the singular title, and any other
        /// count, zero included, the plural one. No setter raises this property, so LoadDataAsync
        /// notifies it by name.
        /// </summary>
        public string ProduitEligibleTitle
        {
            get
            {
                if (_eanList == null)
                {
                    return string.Empty;
                }
                if (_eanList != null && _eanList.Count == 1)
                {
                    return TextResources.Avantage_Detail_ProduitEligibleSingulier;
                }
                return TextResources.Avantage_Detail_ProduitEligiblePluriel;
            }
        }

        /// <summary>
        /// ComCaisse offers show the title for conditions of obtaining; every other type shows the
        /// conditions-of-use title.
        /// </summary>
        public string ConditionText
        {
            get
            {
                return _avantageType != AvantageType.ComCaisse ? TextResources.Avantage_Detail_TitreConditionUtilisation : TextResources.Avantage_Detail_TitreConditionObtention;
            }
        }

        /// <summary>
        /// The add and hide buttons show while the offer is not activated, which includes a hidden
        /// offer because loading resets _isAlreadyLoaded for it.
        /// </summary>
        public bool ShowAddOrRemoveButton
        {
            get
            {
                return !_isAlreadyLoaded;
            }
        }

        /// <summary>
        /// The memo button needs an activated offer, a page not opened from the memo list, and a
        /// type other than ComCaisse or Achat.
        /// </summary>
        public bool ShowAddToMemoButton
        {
            get
            {
                return _isAlreadyLoaded && !_isFromMemo && _avantageType != AvantageType.ComCaisse && _avantageType != AvantageType.Achat;
            }
        }

        public bool ShowActionButtons => ShowAddOrRemoveButton || ShowAddToMemoButton;

        public CommandAsync AddToCardCommand { get; set; }
        public CommandAsync HideBonCommand { get; set; }

        /// <summary>
        /// Expression-bodied, so each read of these two properties builds a new CommandAsync with
        /// no CanExecute test.
        /// </summary>
        public CommandAsync CheckEanCommand => new CommandAsync(CheckEanAsync);

        public CommandAsync AddToMemoCommand => new CommandAsync(AddToMemo);

        public DetailAvantagesViewModel() : base(StatisticsInfo.Modules.Avantage, BatchProxyService.TrackView.None)
        {
            _crcCacheService = DependencyService.Get<CRCCacheService>();

            // && binds tighter than ||, so a hidden ComCaisseSansCoupon offer can always be added.
            // Otherwise adding needs the offer not yet loaded and either CanBeAdded or a FENMELIN
            // or Perso type.
            AddToCardCommand = new CommandAsync(AddToCardAsync, () => !_isAlreadyLoaded && (_canBeAdd || _avantageType == AvantageType.FENMELIN || _avantageType == AvantageType.Perso) || _isHidden && _avantageType == AvantageType.ComCaisseSansCoupon);
            // Hiding needs an offer that is not activated, has already started, and is not hidden
            // yet.
            HideBonCommand = new CommandAsync(HideBonAsync, () => !_isAlreadyLoaded && _starDate <= DateTime.Now && !_isHidden);
        }

        /// <summary>
        /// Runs on every appearance, so the page is rebuilt from the cached list each time it is
        /// shown.
        /// </summary>
        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        /// <summary>
        /// The finally block ends loading even when a step returns early, so a missing id, list or
        /// offer leaves the page marked loaded with empty properties.
        /// </summary>
        private async Task LoadDataAsync()
        {
            try
            {
                IsLoading = true;
                IsLoaded = false;

                // Récupère l'ID passé en paramètre
                PageViewModelParameter idAvantageParameter = Parameters.FirstOrDefault(parameter => parameter.Key == idAvantageKey);
                // Without an id nothing else is read or set.
                if (idAvantageParameter.Value == null)
                {
                    return;
                }

                string fromListe = Parameters.FirstOrDefault(parameter => parameter.Key == FromListeMemoKey)?.Value;
                // A missing parameter means false; Convert.ToBoolean accepts "True" or "False" in
                // any case and throws a FormatException on other text.
                _isFromMemo = fromListe != null && Convert.ToBoolean(fromListe);

                // Uses the same cache key that the add paths delete after a successful add.
                AvantagesInfoResponse avantagesResponse = await _crcCacheService.GetOrFetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES,
                   ViewModelCancellationToken);

                if (avantagesResponse == null)
                {
                    return;
                }

                // Activable offers are searched first; an id not found there is looked up among
                // activated ones, and _isAlreadyLoaded is set before knowing whether that second
                // lookup found anything.
                AvantageResponse avantage = avantagesResponse.AvantagesActivable.FirstOrDefault(bon => bon.Id == idAvantageParameter.Value);
                if (avantage == null)
                {
                    avantage = avantagesResponse.AvantagesActivated.FirstOrDefault(bon => bon.Id == idAvantageParameter.Value);
                    _isAlreadyLoaded = true;
                }
                if (avantage == null)
                {
                    return;
                }

                // A hidden offer is shown as not activated whichever list it came from, so the add
                // button is offered again and HideBonCommand stays disabled.
                if (await AvantagesManager.Current.IsAvantageHiddenAsync(avantage))
                {
                    _isAlreadyLoaded = false;
                    _isHidden = true;
                }


                _id = avantage.Id;
                UrlSticker = avantage.UrlSticker;
                AvantageLabel = avantage.Title;
                ConditionUtilisation = avantage.ConditionsUtilisation;
                PerimetreUtilisation = avantage.PerimetreUtilisation;
                MentionsLegales = avantage.MentionsLegales;
                BarcodeLabel = avantage.BarcodeLabel;

                DateAvailable = string.Format(TextResources.Avantage_Detail_Date, avantage.StartDate.ToFormattedShortDate(true, true),
                    avantage.EndDate.ToFormattedShortDate(true, true));
                // Black once the start date has passed. An offer that has not started yet, for
                // example one starting tomorrow, gets its date drawn in the TormeliaPrimaryColor
                // application resource.
                DateAvailableColor = avantage.StartDate < DateTime.Now ? Color.Black : (Color)Application.Current.Resources["TormeliaPrimaryColor"];

                CanBeAdd = avantage.CanBeAdded;

                // Only a non-empty list sets the text, two codes giving "first, second"; otherwise
                // the property keeps its previous value.
                if (avantage.EanList != null && avantage.EanList.Any())
                {
                    EansFormated = string.Join(", ", avantage.EanList);
                }

                _eanList = avantage.EanList;
                _canBeDeactivated = avantage.CanBeDeactivated;
                _starDate = avantage.StartDate;
                _endDate = avantage.EndDate;

                _avantageType = avantage.Type;

                // These two properties are computed from fields set just above, so they must be
                // notified after those fields, not before.
                OnPropertyChanged("ConditionText");
                OnPropertyChanged("ProduitEligibleTitle");

                // Reduction types use a fixed illustration, purchase vouchers replace title and
                // image according to their origin, and every other type shows the product image
                // URL. A BonAchatType not listed keeps the server title and leaves the image
                // unchanged.
                switch (avantage.Type)
                {
                    case AvantageType.ComCaisse:
                    case AvantageType.ComCaisseSansCoupon:
                        Image = "avantage_reduction_illustration";
                        break;
                    case AvantageType.Achat:
                        switch (avantage.BonAchatOrigine)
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
                            case BonAchatType.Default:
                                AvantageLabel = "Bon d'achat";
                                Image = "avantage_illustration_papier";
                                break;
                        }
                        break;
                    default:
                        Image = avantage.UrlImageProduit;
                        break;
                }

                // The flags are final only here, so the visibility properties and both CanExecute
                // tests are refreshed last.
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
        /// Without a current account the user is sent to the loyalty-card input popup and nothing
        /// is added.
        /// </summary>
        private async Task AddToCardAsync()
        {
            if (App.AppContext.CurrentAccount == null)
            {
                IncitationFidInputViewModel inputViewModel = new IncitationFidInputViewModel();
                await NavigationService.PushPopupAsync(inputViewModel);
            }
            else
            {
                if (_isHidden)
                {
                    // NetworkAccess values up to Local mean no internet. A hidden offer is then
                    // only unhidden on the device, with the same view refresh and toast as
                    // UpdateViewFromAdd but without its AvantagesManager success signal.
                    if (Connectivity.NetworkAccess <= NetworkAccess.Local)
                    {
                        await AvantagesManager.Current.ShowAvantagesAsync(_id);
                        _isHidden = false;
                        _isAlreadyLoaded = true;

                        OnPropertyChanged("ShowAddOrRemoveButton");
                        OnPropertyChanged("ShowAddToMemoButton");
                        OnPropertyChanged("ShowActionButtons");

                        AddToCardCommand.ChangeCanExecute();
                        HideBonCommand.ChangeCanExecute();

                        Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, DisplayStatusMessage.Severity.Success));
                    }
                    else
                    {
                        IsLoading = true;

                        // The server is called only for offers flagged CanBeAdded, and a rejected
                        // call stops here. Otherwise the offer is then unhidden locally and the
                        // cached list is dropped.
                        if (_canBeAdd)
                        {
                            GenericResponse response = await AvantagesManager.Current.AddAvantagePostAsync(_id, true);
                            if (response == null || !response.IsSuccessful)
                            {
                                IsLoading = false;
                                return;
                            }
                        }

                        IsLoading = false;

                        // After the optional server call the offer is unhidden, the cached list is
                        // dropped, and the offer is treated as activated.
                        await AvantagesManager.Current.ShowAvantagesAsync(_id);
                        await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);

                        _isAlreadyLoaded = true;
                        UpdateViewFromAdd(); 
                    }                    
                }
                else
                {
                    // A visible offer cannot be added without internet; the user only gets the
                    // no-connection warning.
                    if (Connectivity.NetworkAccess <= NetworkAccess.Local)
                    {
                        Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
                    }
                    else
                    {
                        IsLoading = true;
                        GenericResponse response = await AvantagesManager.Current.AddAvantagePostAsync(_id, false);
                        // A null response counts as failure, and a failed add shows nothing and
                        // changes no state.
                        bool isSuccessful = response != null && response.IsSuccessful;
                        IsLoading = false;
                        if (isSuccessful)
                        {
                            // Counts how many times the add confirmation popup has been shown,
                            // stored as text; an absent value means 0.
                            string alreadyActivated = CacheService.Current.GetStringValueIfExist("BonAchatAlreadyActivated");
                            int activateCount = alreadyActivated == null ? 0 : int.Parse(alreadyActivated);
                            // Only Achat and ComCaisse adds show a popup. A future start date
                            // shows the future popup while its flag is absent, and the flag is
                            // stored right after; otherwise the general popup shows while the
                            // counter is below 3. Example: absent counter gives 0, popup, stored
                            // 1; after the third popup it holds 3 and no more appear.
                            if (_avantageType == AvantageType.Achat || _avantageType == AvantageType.ComCaisse)
                            {
                                if ((_starDate > DateTime.Now) && (CacheService.Current.GetStringValueIfExist("BonAchatFuturAlreadyActivated") == null))
                                {
                                    MessageHelper.DisplayInformation(
                                        TextResources.Avantage_AjoutFutur_Titre,
                                        string.Format(TextResources.Avantage_AjoutFutur_Message, _starDate.ToFormattedShortDate(true, true)),
                                        TextResources.BonAchat_Ajout_Confirmation, null);
                                    CacheService.Current.AddValueString("BonAchatFuturAlreadyActivated", true);
                                }
                                else if (activateCount < 3)
                                {
                                    MessageHelper.DisplayInformation(
                                        TextResources.Avantage_Ajout_Titre,
                                        TextResources.Avantage_Ajout_Message,
                                        TextResources.BonAchat_Ajout_Confirmation, null);
                                    activateCount++;
                                    CacheService.Current.AddValueString("BonAchatAlreadyActivated", activateCount);
                                }
                            }
                            // Dropped so the list read before the add is not reused under that
                            // key.
                            await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                            _isAlreadyLoaded = true;

                            UpdateViewFromAdd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared end of both server-backed add paths: refresh visibilities and CanExecute, show
        /// the success toast, then send the AvantagesManager success signal.
        /// </summary>
        private void UpdateViewFromAdd()
        {
            OnPropertyChanged("ShowAddOrRemoveButton");
            OnPropertyChanged("ShowAddToMemoButton");
            OnPropertyChanged("ShowActionButtons");

            AddToCardCommand.ChangeCanExecute();
            HideBonCommand.ChangeCanExecute();

            Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, DisplayStatusMessage.Severity.Success));
            AvantagesManager.Current.SendAddAvantageSuccesSignal();
        }

        /// <summary>
        /// Same account check as AddToCardAsync before anything is hidden.
        /// </summary>
        private async Task HideBonAsync()
        {
            if (App.AppContext.CurrentAccount == null)
            {
                IncitationFidInputViewModel inputViewModel = new IncitationFidInputViewModel();
                await NavigationService.PushPopupAsync(inputViewModel);
            }
            else
            {
                try
                {
                    // Only an activated offer flagged CanBeDeactivated is deactivated on the
                    // server, and not when there is no internet.
                    if (_isAlreadyLoaded && _canBeDeactivated)
                    {
                        if (Connectivity.NetworkAccess <= NetworkAccess.Local)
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
                    // The finally runs after the early offline return and after an exception from
                    // the server call too, so in each case the offer is hidden on the device and
                    // the flags switch to hidden and not activated.
                    await AvantagesManager.Current.HideAvantagesAsync(_id);
                    _isHidden = true;
                    _isAlreadyLoaded = false;

                    OnPropertyChanged("ShowAddOrRemoveButton");
                    OnPropertyChanged("ShowAddToMemoButton");
                    OnPropertyChanged("ShowActionButtons");

                    AddToCardCommand.ChangeCanExecute();
                    HideBonCommand.ChangeCanExecute();

                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer, DisplayStatusMessage.Severity.Warning));
                }
            }
        }

        /// <summary>
        /// Adds the offer title to the memo list, tagged "Bon" with its id, end date and current
        /// store name; the toast appears only when AddAsync returns true.
        /// </summary>
        private async Task AddToMemo()
        {
            ExpMemoMetadata metadata = new ExpMemoMetadata("Bon", _id, _endDate, App.AppContext.CurrentMagasin.Name);
            if (await ListeMemoManager.Shared.AddAsync(AvantageLabel, null, null, metadata))
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Cellule_MemoOK, DisplayStatusMessage.Severity.Success));
            }
        }
        /// <summary>
        /// Scan permission is checked first and passed as CanScan, so the modal opens even without
        /// camera access and still allows manual entry; it accepts the EAN_13 format and reports
        /// back to this view model.
        /// </summary>
        private async Task CheckEanAsync()
        {
            bool CanAccessToScan = await ScanView.CanAccessToScan();

            this.NavigationService.PushModal(new PageModalScanViewModel(this, new List<String>() { "EAN_13" },
                  true, true, true)
            {
                SaisieManuelle = true,
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                CanScan = CanAccessToScan
            });
        }

        /// <summary>
        /// Closes the scan modal and compares in its callback. With a null or empty EAN list
        /// nothing is shown at all.
        /// </summary>
        public void GotScanResult(ScanResult result)
        {
            this.NavigationService.PopModal(false, false, () =>
            {
                string scannedEntry = result.BarcodeValue;
                if (_eanList != null && _eanList.Any())
                {
                    // Pads short codes, so an 8-digit "12345678" becomes "0000012345678"; longer
                    // entries are compared unchanged.
                    while (scannedEntry.Length < _eanLenth)
                    {
                        scannedEntry = "0" + scannedEntry;
                    }

                    // A match needs exact string equality with one of the listed EANs.
                    DisplayScanResult(_eanList.Any(ean => ean == scannedEntry));
                }
            });
        }

        /// <summary>
        /// A match gives a success toast, a miss an error popup.
        /// </summary>
        private void DisplayScanResult(bool isSuccess)
        {
            if (isSuccess)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Scan_DescriptionPopUp, DisplayStatusMessage.Severity.Success));
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Coupon_Scan_ErreurPopUp, null);
            }
        }
    }
}
