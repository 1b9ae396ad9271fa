/*
 * Runs the page for adding an item to the memo list, from typed text, a picked suggestion or a
 * scanned barcode. Each change to SearchString asks the shared ListeMemoManager for suggestions,
 * and they come back later through the SuggestionsReceived listener callback, which only works
 * while the page is registered between OnAppearing and OnDisappearing. Typed text and suggestions
 * both go through SuggestionSelectedAsync, which closes the page when the add succeeds. A scan
 * opens a modal scanner with this object as its listener; GotScanResult closes the scanner, posts
 * the barcode to the product info service and adds the returned label and EAN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.InfoProduit;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Scan;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.ViewModels.Scan;
using Xamarin.Forms;

namespace Bill.ViewModels.ListeMemo
{
    public class ListeMemoAddViewModel : PageViewModelBase, IListeMemoListener, IScanListener
    {
        private List<string> _suggestions = new();
        /// <summary>
        /// Read once in OnAppearing and reused on every keystroke to decide whether the scan button
        /// can be shown.
        /// </summary>
        private bool _isServiceInfoProduitActive = false;

        public ListeMemoAddViewModel()
            : base(StatisticsInfo.Modules.ListMemo, TrackView.ListeMemo)
        {
        }

        /// <summary>
        /// Each get builds a new command instance.
        /// </summary>
        public Command BackCommand { get => new Command(() => { NavigationService.Pop(); }); }
        public CommandAsync ScanRequestCommand { get => new (ScanRequestClickedAsync); }
        public CommandAsync AddCurrentSearchCommand { get => new (AddCurrentSearch); }
        public CommandAsync<string> SuggestionSelectedCommand { get => new(SuggestionSelectedAsync); }

        public List<string> Suggestions
        {
            get => _suggestions;
            set => SetDataBoundProperty(ref _suggestions, value);
        }

        string _searchString;
        public string SearchString
        {
            get => _searchString;
            set
            {
                if (SetDataBoundProperty(ref _searchString, value))
                {
                    // The returned task is not awaited, because the results arrive later through
                    // SuggestionsReceived.
                    UpdateSuggestionsAsync().FireAndForget();
                    // The scan button shows only when the service is active and the field is
                    // empty: typing "a" hides it, and clearing the field shows it again.
                    IsScanVisible = _isServiceInfoProduitActive && string.IsNullOrEmpty(SearchString);
                }
            }
        }

        bool _hasSuggestion;
        public bool HasSuggestion
        {
            get => _hasSuggestion;
            set => SetDataBoundProperty(ref _hasSuggestion, value);
        }

        bool _isScanVisible;
        public bool IsScanVisible
        {
            get => _isScanVisible;
            set => SetDataBoundProperty(ref _isScanVisible, value);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Without this registration SuggestionsReceived is never called; OnDisappearing
            // removes it again.
            ListeMemoManager.Shared.AddListener(this);
            _isServiceInfoProduitActive = ServiceDescriptor.INFOS_PRODUITS.IsActivated();
            IsScanVisible = _isServiceInfoProduitActive;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ListeMemoManager.Shared.RemoveListener(this);
        }

        public void ListSynchronized()
        {}

        private Task UpdateSuggestionsAsync()
        {
            return ListeMemoManager.Shared.RequestSuggestionsFor(SearchString);
        }

        public void SuggestionsReceived(string searchedExpression, IEnumerable<string> suggestions)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                // A late reply for an older search, such as "pa" arriving after "pain" was typed,
                // is dropped. HasSuggestion is still recomputed from whatever list is current.
                if (searchedExpression == SearchString)
                    Suggestions = new List<string>(suggestions);

                HasSuggestion = Suggestions.Any();
            });
        }

        private Task AddCurrentSearch()
        {
            // Null or empty text adds nothing and returns a completed task.
            if (!string.IsNullOrEmpty(SearchString))
                return SuggestionSelectedAsync(SearchString);
            return Task.CompletedTask;
        }

        private async Task SuggestionSelectedAsync(string suggestion)
        {
            var success = await ListeMemoManager.Shared.AddAsync(suggestion);
            // When AddAsync reports failure, the page stays open so the user can retry.
            if (success)
                NavigationService.Pop();
        }

        public void GotScanResult(ScanResult result)
        {
            // The scanner closes without animation, and the item is added only from the callback
            // that runs when that closing finishes.
            NavigationService.PopModal(animated: false, actionAnimationFinish: () => {
                AddItemFromScan(result).FireAndForget();
            });
        }

        async Task AddItemFromScan(ScanResult result)
        {
            // Stays false on every early exit or exception, so the finally block shows the error
            // popup; an exception still propagates after the popup.
            bool success = false;

            try
            {
                var barcode = result.BarcodeValue;
                var barcodePayload = new ScanPayload { Code = barcode, Type = result.BarcodeFormat, Addon = result.BarcodeAddon };
                // ConfigureAwait(false) lets the code after this await run off the UI thread.
                var response = await DependencyService.Get<HttpService>().Post<ScanDataResponse>(ServiceDescriptor.INFOS_PRODUITS, barcodePayload).ConfigureAwait(false);
                var scanDataResponse = response;

                if (scanDataResponse.IsSuccessful)
                {
                    // The value is used only if it is a JObject that converts; otherwise it is
                    // null and the scan counts as a failure.
                    var infoProduitDetails = (scanDataResponse.Value as Newtonsoft.Json.Linq.JObject)?.ToObject<InfoProduitDetails>();

                    if (infoProduitDetails is not null)
                    {
                        // Carries the fixed values "Info produit" and "0", the product EAN and the
                        // current store name.
                        var ExpMemoMetadata = new ExpMemoMetadata("Info produit", "0", infoProduitDetails.Ean, null, AppContext.Context.CurrentMagasin.Name);
                        await ListeMemoManager.Shared.AddAsync(infoProduitDetails.Libelle, infoProduitDetails.Ean, expressionMemoPayload: ExpMemoMetadata).ConfigureAwait(false);

                        success = true;
                        // Reached only after the add has been awaited, so the page closes once the
                        // item is in the list.
                        await NavigationService.PopAsync();
                    }
                }
            }
            finally
            {
                if (!success)
                {
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.ListeMemo_Scan_AjoutImpossible);
                }
            }
        }

        private async Task ScanRequestClickedAsync()
        {
            // Only these three barcode formats are passed to the scanner.
            System.Collections.Generic.IEnumerable<string> types = new List<string> { "EAN_8", "EAN_13", "UPC_E" };
            // The access check does not block the scanner: it opens anyway, with CanScan set from
            // this result and manual entry allowed.
            bool canAccessToScan = await Utils.Helpers.ScanHelper.CanAccessToScan();

            NavigationService.PushModal(new global::Bill.ViewModels.Scan.PageModalScanViewModel(
                this,
                types.ToList())
            {
                Tips = TextResources.Scan_ScanControle_ConseilProduit,
                SaisieManuelle = true,
                CanScan = canAccessToScan
            });
        }
    }
}
