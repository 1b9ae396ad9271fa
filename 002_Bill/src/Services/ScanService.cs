/*
 * Looks up a scanned barcode through the server's scan API and hands the result to the caller's
 * callbacks. The result is not returned. AnalyzeAsync first checks an in-memory single-entry cache
 * of the last product-info result. On a miss, CallScanApiAsync tags a scan event, posts the code,
 * format, addon and origin, and sorts the reply. A product-info reply is deserialized and cached
 * under the scanned code. Other reply types are passed on raw, and failures go to the error
 * callback with the server message or a generic text.
 */
using Bill.Data;
using Bill.Models.InfoProduit;
using Bill.Models.Scan;
using Bill.Models.Services;
using Bill.Services.Http;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Bill.Business.Models.InfoProduit;

namespace Bill.Services
{
    public class ScanService
    {
        /// <summary>
        /// Holds the code and details of the most recent product-info result. It starts as a
        /// non-null pair whose key and value are both null.
        /// </summary>
        private KeyValuePair<string, InfoProduitDetails>? _lastInfoProduit = default(KeyValuePair<string, InfoProduitDetails>);
        private const string InfoProductResultKey = "INFOS_PRODUIT";

        internal Task AnalyzeAsync(string code, string barCodeFormat, string addon, InfoProduitTagOrigin infoProduitTagOrigin, Action<string, object> onResultAction, Action<string> onErrorAction, 
            CancellationToken? viewModelCancellationToken = default)
        {
            // A repeat scan of the last cached code answers synchronously from the cache. No
            // request is sent and no scan event is tagged.
            if (_lastInfoProduit.HasValue && _lastInfoProduit.Value.Key == code)
            {
                onResultAction.Invoke(InfoProductResultKey, _lastInfoProduit.Value.Value);
                return Task.CompletedTask;
            }
            return CallScanApiAsync(code, barCodeFormat, addon, infoProduitTagOrigin, onResultAction, onErrorAction, viewModelCancellationToken);
        }

        private async Task CallScanApiAsync(string code, string barCodeFormat, string addon, InfoProduitTagOrigin infoProduitTagOrigin, Action<string, object> onResultAction, Action<string> onErrorAction, 
            CancellationToken? viewModelCancellationToken = default)
        {
            DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.ScanProduit);
            var payload = new ScanPayload
            {
                Code = code,
                Type = barCodeFormat,
                Addon = addon,
                Origin = infoProduitTagOrigin
            };

            var response = await DependencyService.Get<HttpService>().Post<GenericResponseWithCRC<ScanDataResponse>>(
                ServiceDescriptor.SCAN, payload, null, false, false, viewModelCancellationToken, true);

            // A view model cancelled while the request was in flight gets no callback at all,
            // success or error.
            if (viewModelCancellationToken.HasValue && viewModelCancellationToken.Value.IsCancellationRequested)
            {
                return;
            }

            if (response?.Data != null && response.IsSuccessfull())
            {
                if (response.Data.Type == InfoProductResultKey)
                {
                    // A Value that is not a JObject yields null. The result callback still runs
                    // with null, and the cache keeps its previous entry.
                    var infoProduit = (response.Data.Value as JObject)?.ToObject<InfoProduitDetails>();
                    if (infoProduit != null)
                    {
                        _lastInfoProduit = new KeyValuePair<string, InfoProduitDetails>(code, infoProduit);
                    }
                    onResultAction.Invoke(response.Data.Type, infoProduit);
                }
                else
                {
                    // Non-product types pass the whole Data object, so each listener must cast it
                    // according to the type string.
                    onResultAction.Invoke(response.Data.Type, response.Data);
                }
            }
            else
            {
                // An empty or missing ErrorMsg, including a null response, falls back to the
                // generic unexpected-error text.
                onErrorAction?.Invoke(string.IsNullOrEmpty(response?.ErrorMsg) ? TextResources.Commun_ErreurInattendue_Description : response?.ErrorMsg);
            }
        }
    }
}
