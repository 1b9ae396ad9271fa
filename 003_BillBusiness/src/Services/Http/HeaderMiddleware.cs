/*
 * Builds and logs the headers of outgoing HTTP requests. SetGalmetroHttpHeaders replaces every
 * header with the session token, a SHA-512 verification value and the request date, and adds
 * Has-Fid in the mock configurations. SetBrareRioHeaders passes the current headers, flattened to
 * comma-joined strings, to a BrareRioService resolved from the DependencyService. It then writes
 * back whatever that service returns. LogHeaders writes request and content headers sorted by
 * name, with the token masked. Because SetGalmetroHttpHeaders clears the collection first, calling
 * it after SetBrareRioHeaders drops the headers that method added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Bill.Business.Core;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms.Internals;

namespace Bill.Business.Services.Http
{
    public class HeaderMiddleware
    {
        private const string DateFormatForSha = "yyyyMMddHHmmssfff";
        private const string DateFormatForPayload = "yyyy-MM-ddTHH:mm:ss.fffZ";
        private const string TokenHeaderName = "No-Jeton";

        public void SetGalmetroHttpHeaders(HttpRequestMessage httpRequest)
        {
            // A single timestamp is taken so the verification hash and the Date-Requete header
            // describe the same instant.
            AddHeaders(httpRequest.Headers, DateTime.Now);
        }

        private void AddHeaders(HttpHeaders headers, DateTime requestDate)
        {
            // Clear removes every header already on the request, not just the ones set below.
            headers.Clear();
            headers.Add(TokenHeaderName, AppContext.Context.Token);
            headers.Add("No-Verification", SetVerificationNumber(requestDate));
            headers.Add("Date-Requete", requestDate.ToString(DateFormatForPayload));

            if (ConfigurationSettings.CurrentConfig is "MOCK" or "MOCK_LOCAL")
            {
                // Has-Fid is the text of a bool, "True" or "False", depending on whether a
                // fidelity card number is set.
                headers.Add("Has-Fid", (AppContext.Context.FidelityCardNumber is not null).ToString());
            }
        }

        public void LogHeaders(HttpHeaders headers, HttpHeaders contentHeaders)
        {
            var allHeaders = GetAllHeaders(headers, contentHeaders)?.OrderBy(item => item.Key);

            StringBuilder stringBuilder = new StringBuilder();

            if (allHeaders?.Any() is true)
            {
                stringBuilder.AppendLine("HEADERS:");
                // The No-Jeton value is logged as "***", and headers with several values have them
                // joined with ", ".
                allHeaders.ForEach(item => stringBuilder.AppendLine($"| {item.Key}: {(item.Key == TokenHeaderName ? "***" : string.Join(", ", item.Value))}"));
            }

            Logger.WriteLog(stringBuilder);
        }

        private IEnumerable<KeyValuePair<string, IEnumerable<string>>> GetAllHeaders(HttpHeaders headers, HttpHeaders contentHeaders)
        {
            // When only one collection is given, that one is used alone. When both are null the
            // result is null and LogHeaders writes an empty builder.
            var httpHeaders = headers is not null && contentHeaders is not null ? headers.Concat(contentHeaders) : (headers ?? contentHeaders);
            return httpHeaders?.OrderBy(header => header.Key);
        }

        private string SetVerificationNumber(DateTime requestDate)
        {
            // With a card number, the hashed text is the card number followed by the time in
            // yyyyMMddHHmmssfff form. Without one, only the time string is hashed.
            if (!string.IsNullOrEmpty(AppContext.Context.FidelityCardNumber))
            {
                return CryptoHelper.SHA512(AppContext.Context.FidelityCardNumber + requestDate.ToString(DateFormatForSha));
            }

            return CryptoHelper.SHA512(requestDate.ToString(DateFormatForSha));
        }

        public void SetBrareRioHeaders(HttpRequestMessage request)
        {
            var headers = Xamarin.Forms.DependencyService.Get<BrareRioService>().AddBrareRioHeaders(HeadersToDictionary(request.Headers));
            // A null result from the service leaves the request headers unchanged.
            if (headers == null) return;
            
            headers.ForEach(header =>
            {
                // Existing values are removed first so the returned header replaces the old one
                // instead of being appended to it.
                if (request.Headers.Contains(header.Key))
                {
                    request.Headers.Remove(header.Key);
                }

                // The value is split back on commas, undoing the join in HeadersToDictionary. A
                // single value that itself contains a comma therefore becomes several values.
                request.Headers.TryAddWithoutValidation(header.Key, HeaderStringToDictionary(header.Value));
            });
        }

        private IEnumerable<string> HeaderStringToDictionary(string header)
        {
            return header.Split(',');
        }

        public Dictionary<string, string> HeadersToDictionary(HttpHeaders headers)
        {
            return headers.ToDictionary(header => header.Key, header => string.Join(',', header.Value));
        }
    }
}
