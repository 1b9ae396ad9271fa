/*
 * View model for the page that adds an entry to the memo list, either from typed text with
 * suggestions or from a scanned product barcode. It registers as a listener of
 * ListeMemoManager.Shared between OnAppearing and OnDisappearing, so suggestion callbacks reach
 * SuggestionsReceived only while the page is shown. Each change to SearchString asks the manager
 * for suggestions, and answers for outdated text are dropped. Picking a suggestion or the typed
 * text adds it and closes the view on success. A scan opens a modal whose result is posted to the
 * scan service, and the returned product is added with metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models;
using Bill.Models.Exceptions;
using Bill.Models.InfoProduit;
using Bill.Models.Liste;
using Bill.Models.Scan;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Scan;
using Bill.UI.Services;
using Bill.Utils.Helpers;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Bill.UI.ListeMemo
{
    public class ListeMemoAddViewModel : PageViewModelBase, IListeMemoListener, IScanListener
    {
        public ListeMemoAddViewModel() : base(StatisticsInfo.Modules.ListMemo, BatchProxyService.TrackView.ListeMemo) 
        {
        }

        public Command BackCommand => new Command(() => { NavigationService.PopViewFromTabControl(); });

        private List<string> _suggestions = new List<string>();
        public List<string> Suggestions
        {
            get { return _suggestions; }
            set { SetDataBoundProperty(ref _suggestions, value); }
        }

        /// <summary>
        /// Cached in OnAppearing and reused by the SearchString setter to decide whether the scan
        /// button may show.
        /// </summary>
        private bool _isServiceInfoProduitActive;
        public override void OnAppearing()
        {
            base.OnAppearing();

            ListeMemoManager.Shared.AddListener(this);

            // Read again on every appearance, so a change in activation takes effect the next time
            // the page is shown.
            _isServiceInfoProduitActive = ServiceDescriptor.INFOS_PRODUITS.IsActivated();
            IsScanVisible = _isServiceInfoProduitActive;
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);

            ListeMemoManager.Shared.RemoveListener(this);
        }

        public void ListSynchronized()
        {

        }

        private string _searchString;
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                if (SetDataBoundProperty(ref _searchString, value))
                {
                    // Not awaited, so several requests can be in flight at once;
                    // SuggestionsReceived compares each answer with the current text to ignore
                    // stale ones.
                    UpdateSuggestionsAsync().FireAndForget();

                    // The scan button shows only when the product-info service is active and the
                    // field is null or empty, so typing hides it.
                    IsScanVisible = _isServiceInfoProduitActive && string.IsNullOrEmpty(SearchString);
                }
            }
        }

        private async Task UpdateSuggestionsAsync()
        {
            await ListeMemoManager.Shared.RequestSuggestionsFor(SearchString);
        }

        public void SuggestionsReceived(string searchedExpression, IEnumerable<string> suggestions)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                // An answer for older text leaves the list unchanged, which stops a slow reply
                // from overwriting newer suggestions.
                if (searchedExpression == SearchString)
                {
                    Suggestions = new List<string>(suggestions);
                }

                // Recomputed even for stale answers, from whatever list is current.
                HasSuggestion = Suggestions.Any();
            });
        }

        private bool _hasSuggestion;
        public bool HasSuggestion
        {
            get { return _hasSuggestion; }
            set { SetDataBoundProperty(ref _hasSuggestion, value); }
        }

        public CommandAsync AddCurrentSearchCommand => new CommandAsync(AddCurrentSearch);

        private Task AddCurrentSearch()
        {
            // Null or empty text does nothing; otherwise the text follows the same path as a
            // tapped suggestion.
            return string.IsNullOrEmpty(SearchString) ? Task.CompletedTask : SuggestionSelectedAsync(SearchString);
        }

        public CommandAsync<string> SuggestionSelectedCommand => new CommandAsync<string>(SuggestionSelectedAsync);

        private async Task SuggestionSelectedAsync(string suggestion)
        {
            bool isAdded = await ListeMemoManager.Shared.AddAsync(suggestion);

            if (isAdded)
            {
                // The view closes only when the manager reports the entry was added; otherwise the
                // user stays on the page.
                NavigationService.PopViewFromTabControl();
            }
        }

        public CommandAsync ScanRequestCommand => new CommandAsync(ScanRequestClickedAsync);

        public void GotScanResult(ScanResult result)
        {
            // The scan modal is closed before the lookup starts.
            NavigationService.PopModal();

            var codeBarre = result.BarcodeValue;

            var payload = new ScanPayload
            {
                Code = codeBarre,
                Token = App.AppContext.Token,
                Type = result.BarcodeFormat,
                Addon = result.BarcodeAddon
            };

            // The lookup runs in the background, so the caller returns at once and the outcome is
            // reported only by navigation or an error message.
            Task.Run(async () =>
            {
                bool isSuccessfull = false;

                var request = await DependencyService.Get<HttpService>()
                    .Post<GenericResponseWithCRC<ScanDataResponse>>(ServiceDescriptor.SCAN, payload);

                var resp = request?.Data;
                // A missing response, a missing body or a result that IsSuccessfull rejects all
                // fall through to the error message.
                if (resp != null && request.IsSuccessfull())
                {
                    // The product is read only when Value is a JObject; any other shape yields
                    // null and counts as a failure.
                    InfoProduitDetails infoProduit = (resp.Value as JObject)?.ToObject<InfoProduitDetails>();
                    if (infoProduit != null)
                    {
                        // The metadata records the product EAN and the name of the current store
                        // alongside the added entry.
                        ExpMemoMetadata metaData = new ExpMemoMetadata("Info produit",
                            0L,
                            infoProduit.Ean,
                            null,
                            App.AppContext.CurrentMagasin.Name);

                        bool isAddSucceed = await ListeMemoManager.Shared.AddAsync(infoProduit.Libelle, infoProduit.Ean, null, metaData);

                        if (isAddSucceed)
                        {
                            isSuccessfull = true;
                            NavigationService.PopViewFromTabControl();
                        }
                    }
                }

                // Reached when the request fails, the product cannot be read, or AddAsync returns
                // false.
                if (!isSuccessfull)
                {
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.ListeMemo_Scan_AjoutImpossible);
                }
            });
        }

        private async Task ScanRequestClickedAsync()
        {
            // The modal is pushed whether or not access is allowed; the result is passed on as
            // CanScan.
            var isAccessAllowed = await ScanView.CanAccessToScan();
            
            // Scanning is limited to EAN-8, EAN-13 and UPC-E, manual entry is enabled, and the
            // modal closes itself after a read.
            NavigationService.PushModal(new PageModalScanViewModel(this, new List<string> { "EAN_8", "EAN_13", "UPC_E" }, isMaskVisible: true, isLaserVisible: true, closeAfterScan: true)
            {
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                SaisieManuelle = true,
                CanScan = isAccessAllowed
            });
        }

        private bool _isScanVisible;
        public bool IsScanVisible
        {
            get { return _isScanVisible; }
            set { SetDataBoundProperty(ref _isScanVisible, value); }
        }
    }
}
