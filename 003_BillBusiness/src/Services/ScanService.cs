/*
 * Looks up product information for a scanned barcode, reusing the last product result when the
 * same code is scanned again. AnalyzeAsync checks the one-entry cache and otherwise delegates to
 * CallScanApiAsync. CallScanApiAsync tags a scan event, posts the code to the product-info
 * endpoint and dispatches the result by its type. Results and errors reach the caller only through
 * the supplied callbacks.
 */
using Bill.Business.Core;
using Bill.Business.Models.InfoProduit;
using Bill.Business.Models.Scan;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class ScanService
    {
        #region Constants

        private const string InfoProductResultKey = "INFOS_PRODUIT";

        #endregion

        #region Local variables

        /// <summary>
        /// One-entry cache of the last product details, keyed by scanned code. Only INFOS_PRODUIT
        /// results with parsable details replace it.
        /// </summary>
        private KeyValuePair<string, InfoProduitDetails>? _lastInfoProduit = default(KeyValuePair<string, InfoProduitDetails>);

        #endregion

        #region Public methods

        public Task AnalyzeAsync(string code, string barCodeFormat, string addon, InfoProduitTagOrigin infoProduitTagOrigin, 
                                 Action<string, object> onResultAction, Action<string> onErrorAction, CancellationToken? viewModelCancellationToken = null)
        {
            if (_lastInfoProduit.HasValue)
            {
                // A cache hit answers synchronously, with no event tag and no request; a different
                // code goes to the API.
                if (_lastInfoProduit.Value.Key == code)
                {
                    onResultAction(InfoProductResultKey, _lastInfoProduit.Value.Value);
                    return Task.CompletedTask;
                }
            }

            return CallScanApiAsync(code, barCodeFormat, addon, infoProduitTagOrigin, onResultAction, onErrorAction, viewModelCancellationToken);
        }

        private async Task CallScanApiAsync(string code, string barCodeFormat, string addon, InfoProduitTagOrigin infoProduitTagOrigin,
                                            Action<string, object> onResultAction, Action<string> onErrorAction, CancellationToken? viewModelCancellationToken = null)
        {
            DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.ScanProduit);
            ScanPayload scanPayload = new ScanPayload { Code = code, Type = barCodeFormat, Addon = addon, Origin = infoProduitTagOrigin };
            var response = await DependencyService.Get<HttpService>().Post<ScanDataResponse>(ServiceDescriptor.INFOS_PRODUITS, scanPayload,
                                                                                             null, false, false, viewModelCancellationToken);
            // After cancellation neither callback runs, even if a response arrived.
            if (viewModelCancellationToken.HasValue && viewModelCancellationToken.Value.IsCancellationRequested)
            {
                return;
            }

            if (response is object && response.IsSuccessful)
            {
                switch (response.Type)
                {
                    case InfoProductResultKey:
                        // A value that is not a JObject yields null, which is still passed to
                        // onResultAction but not cached.
                        InfoProduitDetails produit = (response.Value as JObject)?.ToObject<InfoProduitDetails>();
                        if (produit is object)
                        {
                            _lastInfoProduit = new KeyValuePair<string, InfoProduitDetails>(code, produit);
                        }

                        onResultAction(response.Type, produit);
                        break;
                    default:
                        // Other result types hand the whole response object to the caller, keyed
                        // by its type string.
                        onResultAction(response.Type, response);
                        break;
                }
            }
            else if (response.IsInMaintenance())
            {
                // Maintenance is signalled by an error callback with a null message, unlike other
                // failures.
                onErrorAction?.Invoke(null);
                return;
            }
            else
            {
                // Failures without a server message fall back to the generic unexpected-error
                // text.
                onErrorAction?.Invoke(string.IsNullOrEmpty(response?.ErrorMsg) ? TextResources.Commun_ErreurInattendue_Description : response.ErrorMsg);
            }
        }
        #endregion
    }
}
