using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Bill.Core;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Models.Referentials;
using Bill.Models.Services;
using Bill.Services.DeviceInfo;
using Bill.Services.Http;
using Bill.UI;
using Bill.UI.Compte.Login;
using Bill.UI.TabControl;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Bill.Core.Messages.Msg;
using Connectivity = Xamarin.Essentials.Connectivity;
using NetworkAccess = Xamarin.Essentials.NetworkAccess;

namespace Bill.Services
{
    public class HttpService
    {
        /// <summary>
        /// Name of the query parameter under which AddParametersToQuery puts the id returned by
        /// DeviceInfoService.GetDeviceId.
        /// </summary>
        private const string MobikeKey = "MobileId";
        /// <summary>
        /// Name of the query parameter that gets a new Guid each time a URL passes through
        /// AddParametersToQuery. Because a replay passes through it again, each replayed call
        /// carries a different value.
        /// </summary>
        public const string RequestKey = "RequestId";
        /// <summary>
        /// Values compared with GenericResponse.Code in Post and UploadFile: 80 leads to
        /// reauthentication and a replay, 60 to the desync logout flow and 61 to the replaced-card
        /// logout flow.
        /// </summary>
        public const int       INVALID_TOKEN_CODE = 80;
        public const int       DESYNC_ACCOUNT_CODE = 60;
        public const int       REPLACE_ACCOUNT_CODE = 61;

        /// <summary>
        /// Static, so every HttpService instance sends through this one client. The HttpClient
        /// property setter can swap it, and the getter creates a new client if the field was set to
        /// null.
        /// </summary>
        private static HttpClient _httpClient = new HttpClient();

        internal static HttpClient HttpClient
        {
            get => _httpClient ?? (_httpClient = new HttpClient());
            set => _httpClient = value;
        }

        /// <summary>
        /// Builds a request whose URL already carries MobileId and RequestId. Only a POST gets a
        /// body, written as UTF-8 JSON from data; a GET ignores data. In this class only the
        /// byte-returning Get uses it.
        /// </summary>
        HttpRequestMessage BuildRequest(HttpMethod method, string url, string data = null)
        {
            url = AddParametersToQuery(url);

            var req = new HttpRequestMessage(method, url);

            if (method.Equals(HttpMethod.Post))
            {
                req.Content = new StringContent(data, System.Text.Encoding.UTF8, "application/json");
            }

            return req;
        }

        /// <summary>
        /// Parses the existing query string, sets the two id parameters and writes the query back,
        /// so other parameters are kept. Assigning through the indexer replaces an earlier value
        /// rather than adding a second one. A URL ending in ?x=1 therefore gains MobileId and
        /// RequestId after x, and a URL that already has both keeps a single copy of each, with a
        /// fresh RequestId.
        /// </summary>
        string AddParametersToQuery(string url)
        {
            var uriBuilder = new UriBuilder(url);
            var query = HttpUtility.ParseQueryString(uriBuilder.Query);
            query[MobikeKey] = DependencyService.Get<DeviceInfoService>().GetDeviceId();
            query[RequestKey] = Guid.NewGuid().ToString();
            uriBuilder.Query = query.ToString();
            url = uriBuilder.ToString();

            return url;
        }
        /// <summary>
        /// Fetches raw bytes with a GET and returns null for a non-success status or any exception.
        /// Both cases are reported to TrackErrorService and nothing is thrown to the caller. There
        /// is no connectivity check here, so an offline call fails inside SendAsync and lands in
        /// the catch.
        /// </summary>
        public async Task<byte[]> Get(string url, CancellationToken? cancellationToken = default)
        {
            byte[] content = null;

            try
            {
                HttpResponse httpResponse;

                using (var request = BuildRequest(HttpMethod.Get, url))
                {
                    Logger.WriteLog("CALL " + url);
                    // SetBrareRioHeaders clears the header collection before refilling it, so it
                    // has to run after any other request header is set.
                    SetBrareRioHeaders(request);

                    using (var response = await (cancellationToken.HasValue
                                      ? HttpClient.SendAsync(request, cancellationToken.Value)
                                          : HttpClient.SendAsync(request)))
                    {
                        // The status code is kept in the HttpResponse holder, and IsSuccessfull
                        // below decides from that holder whether Content is returned.
                        httpResponse = new HttpResponse() {StatusCode = Convert.ToInt32(response.StatusCode) };

                         //Check if Request has been blocked by Brarerio
                        if (!await BrareRioVerifyResponseAsync(response))
                        {
                            // A captcha was handled, so the whole call starts over with a new
                            // request, new ids and new headers. Each further captcha reported
                            // leads to one more full round.
                            return await Get(url, cancellationToken);
                        }

                        if (response.IsSuccessStatusCode)
                        {
                            httpResponse.Content = await response.Content.ReadAsByteArrayAsync();
                            Logger.WriteLog($"RESPONSE {url}: Length : {httpResponse.Content.Length}");
                        }
                        else
                        {
                            Logger.WriteLog("ERROR : " + response.ReasonPhrase);
                            Logger.WriteLog(response.ToString());
                            // The status failure is reported here and the method then returns null
                            // through the IsSuccessfull check below instead of throwing.
                            TrackErrorService.SendHttpError(url, null, null, response.ToString(), "HttpCode Not Success : " + response.ReasonPhrase);
                            httpResponse.Message = response.ReasonPhrase;
                        }
                    }
                }

                content = httpResponse.IsSuccessfull() ? httpResponse.Content : null;
            }
            catch (Exception ex)
            {
                TrackErrorService.SendHttpError(url, ex);
            }

            return content;
        }

        /// <summary>
        /// Typed GET that decodes HTML entities in the body and deserializes it to ResponseType.
        /// Offline, NoConnectionException is rethrown when throwsOnServerException is set, or else
        /// null is returned. Any other exception, including a non-success status, leaves null for
        /// HandleGenericResponse, which reports it and may turn it into a ServerException.
        /// </summary>
        public async Task<ResponseType> Get<ResponseType>(
            string url,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                CancellationToken? cancellationToken = default
        )
            where ResponseType : GenericResponse
        {
            ResponseType httpResponse = null;
            var responseString = string.Empty;

            try
            {
                CheckConnectivity(url, silentErrorMode);

                Logger.WriteLog("CALL " + url);
                // The request is built here instead of through BuildRequest, but the URL gets the
                // same id parameters.
                var request = new HttpRequestMessage(HttpMethod.Get, AddParametersToQuery(url));
                SetBrareRioHeaders(request);

                using (var response = await (cancellationToken.HasValue
                                                    ? HttpClient.SendAsync(request, cancellationToken.Value)
                                                    : HttpClient.SendAsync(request)))
                {
                    //Check if Request has been blocked by Brarerio
                    if (!await BrareRioVerifyResponseAsync(response))
                    {
                        // Same captcha replay as in the byte-returning Get, with every flag and
                        // the cancellation token passed on.
                        return await Get<ResponseType>(
                            url,
                            throwsOnServerException,
                            silentErrorMode, cancellationToken);
                    }

                    // A non-success status throws HttpRequestException here. The general catch
                    // below takes it, so the caller sees null or a ServerException rather than the
                    // status code.
                    response.EnsureSuccessStatusCode();

                    responseString = await response.Content.ReadAsStringAsync();
                    // HTML entities in the body are decoded before JSON parsing, each written back
                    // as JSON string text. For example, "&eacute;" becomes "é".
                    responseString = Regex.Replace(responseString, "&#?\\w+;", entity => HttpUtility.JavaScriptStringEncode(WebUtility.HtmlDecode(entity.Value)));
                    Logger.WriteLog("RESPONSE " + url + ":" + Environment.NewLine + responseString);
                    // If the body is empty, the result is null, which HandleGenericResponse treats
                    // as a technical error.
                    httpResponse = JsonConvert.DeserializeObject<ResponseType>(responseString);
                }
            }
            catch (NoConnectionException)
            {
                if (throwsOnServerException)
                {
                    throw;
                }

                // This return skips HandleGenericResponse, so an offline call shows only the
                // warning from CheckConnectivity and not the technical-error banner.
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                httpResponse = null;
            }

            // This runs for successful and failed calls alike. A response that parsed but carries
            // a technical error is reported and shown the same way as a null.
            HandleGenericResponse(httpResponse, url, silentErrorMode, throwsOnServerException, "Problème lors de la récupération");

            return httpResponse;
        }

        /// <summary>
        /// POSTs a JSON payload and returns the raw response bytes, or null. It uses the same
        /// authentication wait as Post, but it sets no BrareRio headers, does no captcha check and
        /// does not read a response Code. Every exception is caught, logged and reported, including
        /// NoConnectionException and AuthenticationException, so the caller gets null instead of an
        /// exception.
        /// </summary>
        public async Task<byte[]> PostBytes(
                ServiceDescriptor serviceDescriptor,
                GenericPayload payload,
                Action<GenericPayload, string> actionOnNewTokenGeneration = null,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                CancellationToken? cancellationToken = default)
        {
            byte[] content = null;
            string payloadString = string.Empty;
            string url = string.Empty;

            try
            {
                // The URL is resolved inside the try, so a failure in GetRequestUrl also ends in
                // null.
                url = await serviceDescriptor.GetRequestUrl();
                url = AddParametersToQuery(url);

                CheckConnectivity(url, silentErrorMode);

                // Payloads of type AuthenticationEncryptedPayload skip the wait. For other
                // payloads, a CurrentCount of 0 means another call holds
                // App.AuthenticationSemaphore. WaitAsync followed at once by Release only waits
                // for that holder to finish, without keeping the semaphore.
                if (!(payload is AuthenticationEncryptedPayload))
                {
                    //Wait for a new token if new authentication is in progress in other calls
                    if (App.AuthenticationSemaphore.CurrentCount == 0)
                    {
                        Logger.WriteLog($"<!> ** WAITING AuthenticationSemaphore  url: {url} ** ");
                        await App.AuthenticationSemaphore.WaitAsync();
                        App.AuthenticationSemaphore.Release();

                        //Request has been cancelled by user
                        if (cancellationToken.HasValue && cancellationToken.Value.IsCancellationRequested)
                        {
                            Logger.WriteLog($"<!> ** OPERATION CANCELED url: {url} ** ");
                            // Returning here skips all error reporting, so a call cancelled during
                            // the wait ends quietly.
                            return null;
                        }

                        //Request Could not continue if Authentication has failed
                        if (AuthenticationService.IsLastAuthenticationSuccess.HasValue
                            && !AuthenticationService.IsLastAuthenticationSuccess.Value)
                        {
                            Logger.WriteLog($"<!> ** OPERATION STOPPED (Authentication Failed) url: {url} ** ");
                            // The catch below takes this exception as well, so for PostBytes a
                            // failed authentication means a null result.
                            throw new AuthenticationException();
                        }

                        // force token renewal in the payload
                        payload.Token = App.AppContext.Token;
                        Logger.WriteLog($"<!> ** RESUME with new Token url: {url} ** ");
                    }
                }

                // Null properties are left out of the JSON, so an unset field is absent from the
                // body instead of being sent as null.
                payloadString = JsonConvert.SerializeObject(payload,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                var request = new HttpRequestMessage(HttpMethod.Post, url)
                              {
                                  Content =
                                      new StringContent(payloadString, System.Text.Encoding.UTF8, "application/json")
                              };

                HttpResponse httpResponse;

                using (var response = await (cancellationToken.HasValue
                                      ? HttpClient.SendAsync(request, cancellationToken.Value)
                                      : HttpClient.SendAsync(request)))
                {
                    Logger.WriteLog(request.ToString());

                    httpResponse = new HttpResponse() {StatusCode = Convert.ToInt32(response.StatusCode) };

                    if (response.IsSuccessStatusCode)
                    {
                        httpResponse.Content = await response.Content.ReadAsByteArrayAsync();
                    }
                    else
                    {
                        Logger.WriteLog("ERROR : " + response.ReasonPhrase);
                        Logger.WriteLog(response.ToString());
                        TrackErrorService.SendHttpError(url, null, payloadString, response.ToString(), "HttpCode Not Success : " + response.ReasonPhrase);
                        httpResponse.Message = response.ReasonPhrase;
                    }
                }

                // On a non-success status, Content was never set, and the check returns null in
                // that case.
                content = httpResponse.IsSuccessfull() ? httpResponse.Content : null;
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                TrackErrorService.SendHttpError(url, ex, payloadString);
            }

            return content;
        }

        /// <summary>
        /// Resolves the URL from the descriptor and hands every argument to the string overload.
        /// GetRequestUrl is awaited outside any try, so an exception from it reaches the caller
        /// whatever throwsOnServerException says.
        /// </summary>
        public async Task<ResponseType> Post<ResponseType>(
                ServiceDescriptor serviceDescriptor,
                GenericPayload payload,
                Action<GenericPayload, string> actionOnNewTokenGeneration = null,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                CancellationToken? cancellationToken = default,
                bool silentMaintenanceMode = false)
            where ResponseType : GenericResponse
        {
            var url = await serviceDescriptor.GetRequestUrl();

            return await Post<ResponseType>(url,
                        payload,
                        actionOnNewTokenGeneration,
                        throwsOnServerException,
                        silentErrorMode,
                        cancellationToken,
                        silentMaintenanceMode);
        }

        /// <summary>
        /// Main typed POST. In order, it checks connectivity, adds the ids, waits for any running
        /// authentication, serializes the payload, sets BrareRio headers, sends, replays on a
        /// captcha, deserializes from the stream and then branches on the response Code. Most
        /// outcomes pass through HandleGenericResponse at the end. The exceptions are the early
        /// returns: offline without throwing, cancellation, and codes 60 and 61.
        /// </summary>
        public async Task<ResponseType> Post<ResponseType>(
            string url,
            GenericPayload payload,
                Action<GenericPayload, string> actionOnNewTokenGeneration = null,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                CancellationToken? cancellationToken = default,
                bool silentMaintenanceMode = false)
            where ResponseType : GenericResponse
        {
            ResponseType httpResponse = null;
            string payloadString = string.Empty;
            var responseString = string.Empty;

            try
            {
                // The connectivity check runs before the ids are added, so its log line shows the
                // URL without them.
                CheckConnectivity(url, silentErrorMode);
                url = AddParametersToQuery(url);

                // Same authentication wait as in PostBytes, and it must finish before
                // serialization so that the JSON carries the refreshed token.
                if (!(payload is AuthenticationEncryptedPayload))
                {
                    //Wait for a new token if new authentication is in progress in other calls
                    if (App.AuthenticationSemaphore.CurrentCount == 0)
                    {
                        Logger.WriteLog($"<!> ** WAITING AuthenticationSemaphore  url: {url} ** ");
                        await App.AuthenticationSemaphore.WaitAsync();
                        App.AuthenticationSemaphore.Release();

                        //Request has been cancelled by user
                        if (cancellationToken.HasValue && cancellationToken.Value.IsCancellationRequested)
                        {
                            Logger.WriteLog($"<!> ** OPERATION CANCELED url: {url} ** ");
                            return null;
                        }

                        //Request Could not continue if Authentication has failed
                        if (AuthenticationService.IsLastAuthenticationSuccess.HasValue
                            && !AuthenticationService.IsLastAuthenticationSuccess.Value)
                        {
                            Logger.WriteLog($"<!> ** OPERATION STOPPED (Authentication Failed) url: {url} ** ");
                            throw new AuthenticationException();
                        }

                        // force token renewal in the payload
                        payload.Token = App.AppContext.Token;
                        Logger.WriteLog($"<!> ** RESUME with new Token url: {url} ** ");
                    }
                }

                payloadString = JsonConvert.SerializeObject(payload,
                        new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        });

                var request = new HttpRequestMessage(HttpMethod.Post, url)
                              {
                                  Content =
                                      new StringContent(payloadString, System.Text.Encoding.UTF8, "application/json")
                              };
                // The headers are set after the body is attached. Content-Type lives on
                // request.Content, not in request.Headers, so clearing the request headers does
                // not remove it.
                SetBrareRioHeaders(request);

                Logger.WriteLog("CALL " + url + ":" + Environment.NewLine + payloadString);

                using (var response = await (cancellationToken.HasValue
                                 ? HttpClient.SendAsync(request, cancellationToken.Value)
                                 : HttpClient.SendAsync(request)))
                {
                    //Check if Request has been blocked by Brarerio
                    if (!await BrareRioVerifyResponseAsync(response))
                    {
                        // The replay receives a URL that already has the ids. AddParametersToQuery
                        // overwrites them there, so the replay sends one MobileId and a new
                        // RequestId.
                        return await Post<ResponseType>(
                            url,
                            payload,
                            actionOnNewTokenGeneration,
                            throwsOnServerException,
                            silentErrorMode,
                            cancellationToken);
                    }

                    // As in Get<T>, a non-success status becomes an exception that ends in a null
                    // result or a ServerException.
                    response.EnsureSuccessStatusCode();

                    var serializer = new JsonSerializer();

                    // The body is deserialized straight from the stream, so unlike Get<T> no HTML
                    // entities are decoded on this path.
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    using (JsonTextReader jsonTextReader = new JsonTextReader(streamReader))
                    {
                        responseString = jsonTextReader.ToString();
                        httpResponse = serializer.Deserialize<ResponseType>(jsonTextReader);
                    }
                }

                // Codes 60 and 61 return the handler's null result at once, which skips
                // HandleGenericResponse. Code 80 replaces httpResponse with the result of the
                // replayed Post, and that result then goes through HandleGenericResponse below as
                // well. Any other code falls through unchanged.
                if (httpResponse != null)
                {
                    switch (httpResponse.Code)
                    {
                        case DESYNC_ACCOUNT_CODE:
                            return await HandleDesyncAccountResponseAsync<ResponseType>(url);

                        case REPLACE_ACCOUNT_CODE:
                            return await HandleReplaceAccountResponseAsync<ResponseType>(url);

                        case INVALID_TOKEN_CODE:
                            // HandleInvalidTokenResponseAsync can throw AuthenticationException,
                            // which the catch below turns into a null result.
                            httpResponse = await HandleInvalidTokenResponseAsync<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, cancellationToken);
                            break;
                    }
                }
            }
            catch (NoConnectionException)
            {
                Logger.WriteLog("No connection error");
                if (throwsOnServerException)
                {
                    throw;
                }

                // A NoConnectionException never reaches HandleGenericResponse. The user sees only
                // the warning from CheckConnectivity, unless silentErrorMode is set.
                return null;
            }
            catch (AuthenticationException ex)
            {
                // An AuthenticationException from the wait or from reauthentication leaves null.
                // With throwsOnServerException set, HandleGenericResponse turns it into a
                // ServerException with code -1, so the exception itself never escapes this method.
                Logger.WriteLog(ex.ToString());
                httpResponse = null;
            }
            catch (Exception ex)
            {
                // A requested cancellation usually surfaces as an exception from SendAsync.
                // Checking the token here turns any exception raised after cancellation into a
                // quiet null, without an error banner.
                if (cancellationToken.HasValue && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog( "operation canceled");
                    return null;
                }

                Logger.WriteLog(ex.ToString());
                httpResponse = null;
            }

            // Only this call passes the payload and silentMaintenanceMode, so a failed Post is
            // reported together with the JSON that was sent.
            HandleGenericResponse(httpResponse, url, silentErrorMode, throwsOnServerException, "Problème d'accès au serveur", payloadString, silentMaintenanceMode);

            return httpResponse;
        }


        /// <summary>
        /// Hands the current request headers to BrareRioService.AddBrareRioHeaders as a dictionary
        /// of comma-joined values. It then clears the request headers and adds back whatever the
        /// service returns, splitting each value on commas. If the service returns null, the
        /// request is sent with no request headers at all. Example: Accept with values a and b goes
        /// out as "a,b" and is added back as a and b.
        /// </summary>
        private void SetBrareRioHeaders(HttpRequestMessage request)
        {
            var headers = DependencyService.Get<BrareRioService>().AddBrareRioHeaders(HeadersToDictionary(request.Headers));
            request.Headers.Clear();

            if(headers == null)
            {
                return;
            }

            headers.ForEach(header => request.Headers.TryAddWithoutValidation(header.Key, HeaderStringToDictionary(header.Value)));
        }


        /// <summary>
        /// Returns false when the caller should repeat its request. VerifyResponse runs inside
        /// Task.Run. If it returns true, IsCaptchaDisplayed is set, the body is read as a string
        /// and HandleResponse is awaited with the headers, status, body and URL. A set flag is then
        /// cleared and reported as false. Exceptions are only logged: if VerifyResponse throws, the
        /// flag stays unset and the response is processed normally, but if HandleResponse throws
        /// after the flag was set, the call is still replayed.
        /// </summary>
        private async Task<bool> BrareRioVerifyResponseAsync(HttpResponseMessage response)
        {
            BrareRioService brareRioService = DependencyService.Get<BrareRioService>();
            await Task.Run(async () =>
            {
                try
                {
                    if (brareRioService.VerifyResponse(HeadersToDictionary(response.Headers), (int)response.StatusCode,
                        response.RequestMessage.RequestUri.ToString()))
                    {
                        brareRioService.IsCaptchaDisplayed = true;
                        Logger.WriteLog("BrareRio - Display captcha: " + brareRioService.IsCaptchaDisplayed.ToString());

                        var responseString = await response.Content.ReadAsStringAsync();
                            await brareRioService.HandleResponse(HeadersToDictionary(response.Headers),
                            (int)response.StatusCode, responseString,
                            response.RequestMessage.RequestUri.ToString());
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(string.Format("BrareRio - InterceptResponse failed: {0}", ex));
                }
            });

            // The flag is a property of the BrareRioService instance returned by
            // DependencyService, not a local variable. Clearing it here resets it for the next
            // response.
            if (brareRioService.IsCaptchaDisplayed == true)
            {
                brareRioService.IsCaptchaDisplayed = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins the values of each header with commas, so Accept with values a and b becomes
        /// "a,b". HttpHeaders lists each header name once, so ToDictionary sees no duplicate keys.
        /// </summary>
        private Dictionary<string, string> HeadersToDictionary(HttpHeaders headers)
        {
            return headers.ToDictionary(header => header.Key, header => string.Join(',', header.Value));
        }

        /// <summary>
        /// Splits on every comma, so a single header value that itself contains a comma is added
        /// back as several values.
        /// </summary>
        private IEnumerable<string> HeaderStringToDictionary(string header) 
        {
            return header.Split(',');
        }

        /// <summary>
        /// POSTs an already-serialized JSON string and deserializes the response to T, which need
        /// not be a GenericResponse. For that reason there is no token wait, no Code handling and
        /// no HandleGenericResponse. Failures go through HandleGenericException, and the method
        /// returns default(T) whenever it does not throw.
        /// </summary>
        public async Task<T> PostExternalApi<T>(string url, string payloadString, bool throwsOnServerException = false,
            bool silentErrorMode = false)
        {
            var httpResponse = default(T);
            var responseString = string.Empty;

            try
            {
                // The device and request ids are added here, but no BrareRio headers are set.
                url = AddParametersToQuery(url);
                // Here the ids are added before the connectivity check, so an offline log line
                // shows them.
                CheckConnectivity(url, silentErrorMode);

                var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(payloadString, System.Text.Encoding.UTF8, "application/json")
                };

                Logger.WriteLog("CALL " + url + ":" + Environment.NewLine + payloadString);

                using (var response = await HttpClient.SendAsync(request))
                {
                    response.EnsureSuccessStatusCode();

                    var serializer = new JsonSerializer();

                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    using (var jsonTextReader = new JsonTextReader(streamReader))
                    {
                        responseString = jsonTextReader.ToString();
                        httpResponse = serializer.Deserialize<T>(jsonTextReader);
                    }
                }

                // The result is logged by serializing it again, because the body was read as a
                // stream and never kept as text.
                Logger.WriteLog(JsonConvert.SerializeObject(httpResponse));

                return httpResponse;
            }
            catch (NoConnectionException)
            {
                if (throwsOnServerException)
                {
                    throw;
                }

                // Offline, the caller gets default(T) without the server-error banner. Only the
                // connectivity warning may be shown.
                return default(T);
            }
            catch (Exception ex)
            {
                // A non-success status, a JSON error or a send failure all end here. If
                // HandleGenericException does not throw, execution continues to the return of
                // default(T) after the catch.
                HandleGenericException<T>(url, throwsOnServerException, silentErrorMode, httpResponse, responseString, ex);
            }

            return default(T);
        }

        /// <summary>
        /// Typed GET for URLs outside the app's backend, sent through GetAsync with the raw URL.
        /// When forgetResponse is set, only the status matters: the body is never read and
        /// default(T) is returned after a success status. A failure status still goes through
        /// HandleGenericException.
        /// </summary>
        public async Task<T> GetExternalApi<T>(
                string url,
                CancellationToken? cancellationToken = default,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                bool forgetResponse = false) //Donc parser la réponse
        {
            var httpResponse = default(T);
            var responseString = string.Empty;

            try
            {
                CheckConnectivity(url, silentErrorMode);
                Logger.WriteLog("CALL " + url);
                // External calls get no MobileId or RequestId and no BrareRio headers.
                using (var response = await (cancellationToken.HasValue
                                                 ? HttpClient.GetAsync(url, cancellationToken.Value)
                                                 : HttpClient.GetAsync(url)))
                {
                    response.EnsureSuccessStatusCode();

                    if (!forgetResponse)
                    {
                        responseString = await response.Content.ReadAsStringAsync();
                        // JavaScriptStringEncode escapes what HtmlDecode produces. For example,
                        // &quot; decodes to a double quote and is written back as \" so it does
                        // not end the JSON string it sits in.
                        responseString = Regex.Replace(responseString, "&#?\\w+;", entity => HttpUtility.JavaScriptStringEncode(WebUtility.HtmlDecode(entity.Value)));
                        Logger.WriteLog("RESPONSE " + url + ":" + Environment.NewLine + responseString);
                        httpResponse = JsonConvert.DeserializeObject<T>(responseString);
                    }
                }

                // Even without forgetResponse, a body that deserializes to null yields default(T)
                // here with no error shown, because HandleGenericException runs only on an
                // exception.
                return httpResponse;              
            }
            catch (NoConnectionException)
            {
                if (throwsOnServerException)
                {
                    throw;
                }

                return default(T);
            }
            catch (Exception ex)
            {
                HandleGenericException<T>(url, throwsOnServerException, silentErrorMode, httpResponse, responseString, ex);
            }

            return default(T);
        }

        /// <summary>
        /// Sends files as multipart/form-data with a token header and a verification hash, then
        /// branches on the response Code the same way Post does. GetRequestUrl is awaited before
        /// the try, so its exceptions reach the caller. Code 80 reruns the whole upload through
        /// HandleInvalidTokenResponseForUploadFileAsync.
        /// </summary>
        public async Task<ResponseType> UploadFile<ResponseType>(
                ServiceDescriptor serviceDescriptor,
                List<FileToUpload> files,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                CancellationToken? cancellationToken = default)
                where ResponseType : GenericResponse
        {
            ResponseType httpResponse = null;
            string responseString = string.Empty;
            string url = string.Empty;

            url = await serviceDescriptor.GetRequestUrl();

            try
            {
                url = AddParametersToQuery(url);
            
                CheckConnectivity(url, silentErrorMode);

                MultipartFormDataContent multiPartContent = new MultipartFormDataContent();
                // The token and the two values below are added to the multipart content's headers,
                // not to request headers. No BrareRio headers are set on this path.
                multiPartContent.Headers.Add("No-Jeton", App.AppContext.Token);

                // Both headers come from a single DateTime.Now read, so the text in Date-Requete
                // and the digits hashed for No-Verification describe the same local instant down
                // to the millisecond. The hash input is the fidelity card number followed by the
                // 17 digits of yyyyMMddHHmmssfff.
                var currentDate = DateTime.Now;
                var _dateRequete = currentDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                var hash = CryptoHelper.SHA512(App.AppContext.FidelityCardNumber + currentDate.ToString("yyyyMMddHHmmssfff"));

                multiPartContent.Headers.Add("Date-Requete", _dateRequete);
                multiPartContent.Headers.Add("No-Verification", hash);

                // Each file becomes one part whose form name and file name are both FileIdentifier
                // and whose Content-Type is MimeType. An empty list sends a multipart body with no
                // parts.
                foreach (var file in files)
                {
                    var imageData = new ByteArrayContent(file.FileBytes);
                    imageData.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = file.FileIdentifier,
                        FileName = file.FileIdentifier,
                    };
                    imageData.Headers.ContentType = new MediaTypeHeaderValue(file.MimeType);
                    multiPartContent.Add(imageData);
                }

                Logger.WriteLog("CALL " + url + ":" + Environment.NewLine + "File bytes data");

                using (var response = await (cancellationToken.HasValue
                                       ? HttpClient.PostAsync(url, multiPartContent, cancellationToken.Value)
                                       : HttpClient.PostAsync(url, multiPartContent)))
                {
                    response.EnsureSuccessStatusCode();

                    var serializer = new JsonSerializer();

                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    using (JsonTextReader jsonTextReader = new JsonTextReader(streamReader))
                    {
                        responseString = jsonTextReader.ToString();
                        httpResponse = serializer.Deserialize<ResponseType>(jsonTextReader);
                    }
                }

                if (httpResponse != null)
                {
                    switch (httpResponse.Code)
                    {
                        case DESYNC_ACCOUNT_CODE:
                            return await HandleDesyncAccountResponseAsync<ResponseType>(url);

                        case REPLACE_ACCOUNT_CODE:
                            return await HandleReplaceAccountResponseAsync<ResponseType>(url);

                        case INVALID_TOKEN_CODE:
                            // The replay builds a new multipart content, so the No-Jeton header
                            // then reads App.AppContext.Token again after reauthentication.
                            httpResponse = await HandleInvalidTokenResponseForUploadFileAsync<ResponseType>(serviceDescriptor, files, throwsOnServerException, silentErrorMode, cancellationToken);
                            break;
                    }
                }

            }
            catch (NoConnectionException)
            {
                Logger.WriteLog("No connection error");
                if (throwsOnServerException)
                {
                    throw;
                }

                return default(ResponseType);
            }
            catch (AuthenticationException ex)
            {
                Logger.WriteLog(ex.ToString());
                httpResponse = null;
            }
            catch(Exception ex)
            {
                if (cancellationToken.HasValue && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog("operation canceled");
                    return default(ResponseType);
                }
                // Unlike Post, upload failures are reported here with the response text captured
                // so far, and HandleGenericResponse reports the resulting null again.
                TrackErrorService.SendHttpError(url, ex, null, responseString);
                Logger.WriteLog(ex.ToString());
                httpResponse = null;
            }

            // No payload text is passed for the report, because the body is binary file data.
            HandleGenericResponse(httpResponse, url, silentErrorMode, throwsOnServerException, "Problème d'accès au serveur");

            return httpResponse;
        }

        /// <summary>
        /// A null response or one where HasTechnicalServerError is true is reported to
        /// TrackErrorService. It is shown as uiMessageError unless silentErrorMode is set, and
        /// thrown as ServerException when throwsOnServerException is set, using the response Code
        /// or -1 when the response is null. A response in maintenance shows the unavailable banner
        /// unless silentMaintenanceMode is set, but only if no exception was thrown first.
        /// </summary>
        private void HandleGenericResponse<ResponseType>(ResponseType httpResponse, string url, bool silentErrorMode, bool throwsOnServerException, string uiMessageError, string payloadString = null, bool silentMaintenanceMode = false)
            where ResponseType : GenericResponse
        {
            if (httpResponse == null || httpResponse.HasTechnicalServerError())
            {
                TrackErrorService.SendHttpError(url, null, payloadString, httpResponse?.ErrorMsg, "BILL : Technical Error");

                if (!silentErrorMode)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(uiMessageError, DisplayStatusMessage.Severity.Error));
                }
                if (throwsOnServerException)
                {
                    throw new ServerException(httpResponse?.Code ?? -1, uiMessageError, httpResponse);
                }
            }

            if (!silentMaintenanceMode && httpResponse != null && httpResponse.IsInMaintenance())
            {
                Messenger.Default.Send(new DisplayStatusMessage("Service actuellement indisponible", DisplayStatusMessage.Severity.Error));
            }
        }

        /// <summary>
        /// Waits for or runs reauthentication, then puts the new token into the same payload object
        /// the caller passed in. It invokes actionOnNewTokenGeneration so the caller can react,
        /// then posts again to the URL, which already carries ids. If the replay gets code 80
        /// again, this handler runs once more.
        /// </summary>
        private async Task<ResponseType> HandleInvalidTokenResponseAsync<ResponseType>(string url, GenericPayload payload, Action<GenericPayload, string> actionOnNewTokenGeneration, bool throwsOnServerException, bool silentErrorMode, CancellationToken? cancellationToken)
            where ResponseType : GenericResponse
        {
            var requestContinue = await HandleAuthentificationSemaphoreAsync(url, cancellationToken);

            if (!requestContinue)
            {
                return null;
            }

            //Replay the request
            //Regenerate the token in payload and, if any, do Action on token regeneration handling UI
            payload.Token = App.AppContext.Token;
            actionOnNewTokenGeneration?.Invoke(payload, App.AppContext.Token);
            return await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode);
        }

        /// <summary>
        /// Resolves the URL only for logging and the semaphore step, then reruns UploadFile from
        /// the descriptor so that the id parameters and the multipart headers are rebuilt.
        /// </summary>
        private async Task<ResponseType> HandleInvalidTokenResponseForUploadFileAsync<ResponseType>(ServiceDescriptor serviceDescriptor, List<FileToUpload> files, bool throwsOnServerException, bool silentErrorMode, CancellationToken? cancellationToken)
            where ResponseType : GenericResponse
        {
            var url = await serviceDescriptor.GetRequestUrl();
            var requestContinue = await HandleAuthentificationSemaphoreAsync(url, cancellationToken);

            if (!requestContinue)
            {
                return null;
            }

            //Replay the request
            return await UploadFile<ResponseType>(serviceDescriptor, files, throwsOnServerException, silentErrorMode);
        }

        /// <summary>
        /// If another call holds App.AuthenticationSemaphore, this waits for it and releases it at
        /// once, reusing that call's result. Otherwise it calls AuthenticationService.Authenticate
        /// itself with CurrentMagasin.Id, or with IdMagasin when CurrentMagasin is null. In both
        /// cases, a last authentication that is known to have failed throws
        /// AuthenticationException, while a null result lets the request go on. False is returned
        /// only when the request was cancelled during the wait.
        /// </summary>
        private async Task<bool> HandleAuthentificationSemaphoreAsync(string url, CancellationToken? cancellationToken)
        {
            Logger.WriteLog("********");
            Logger.WriteLog($"** <!> EXPIRED TOKEN <!> ** url: {url}");
            Logger.WriteLog("********");

            //Wait for a new token if new authentication is in progress in other calls
            if (App.AuthenticationSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog($"<!> ** WAITING in invalid token AuthenticationSemaphore url: {url} ** ");
                await App.AuthenticationSemaphore.WaitAsync();
                App.AuthenticationSemaphore.Release();

                //Request has been cancelled by user
                if (cancellationToken.HasValue && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog($"<!> ** OPERATION CANCELED url: {url} ** ");
                    return false;
                }
            }
            else
            {
                // Relaunch authentication
                Logger.WriteLog("Invalid Token, authenticate and replay : " + url);
                await AuthenticationService.Authenticate(App.AppContext.CurrentMagasin != null ? App.AppContext.CurrentMagasin.Id : App.AppContext.IdMagasin, false);
            }

            //Request Could not continue if Authentication has failed
            if (AuthenticationService.IsLastAuthenticationSuccess.HasValue
                && !AuthenticationService.IsLastAuthenticationSuccess.Value)
            {
                Logger.WriteLog($"<!> ** OPERATION STOPPED (Authentication Failed) url: {url} ** ");
                throw new AuthenticationException();
            }

            Logger.WriteLog("<!> ** RESUME after Authentication url: " + url + " ** ");

            return true;
        }

        /// <summary>
        /// Only a call that finds DesyncSemaphore free acts; any call arriving while it is taken
        /// returns null at once. The acting call takes the semaphore and reads the card number and
        /// first name before ClearServicesOnLogoutAsync is awaited. It fires a remove-card request
        /// without awaiting it and pushes RefreshFidelityCardViewModel as a modal. The semaphore is
        /// released only by that view model's callback. The method returns null in every case.
        /// </summary>
        private async Task<ResponseType> HandleDesyncAccountResponseAsync<ResponseType>(string url)
                    where ResponseType : GenericResponse
        {
            Logger.WriteLog("********");
            Logger.WriteLog($"** <!> DETECTED Desync Account ! <!> ** url: {url}");
            Logger.WriteLog("********");
            if (App.DesyncSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** Stop in Desync Account ! url: " + url + " ** ");
                return null;
            }

            await App.DesyncSemaphore.WaitAsync();
            Logger.WriteLog("<!> ** Desync Account !, Show UI : " + url + " ** ");
            var currentFidNumber = App.AppContext.FidelityCardNumber;
            var currentFidFirstName = App.AppContext?.CurrentAccount?.FirstName;

            var request = new RemoveFidelityCardPayload
            {
                Referentials = ReferentialList.RefreshReferentialsForLogout()
            };

            // The returned task is handed to FireAndForget and not awaited, so the logout and the
            // modal do not wait for this request or its result.
            DependencyService.Get<HttpService>().Post<RemoveFidelityCardResponse>(
                ServiceDescriptor.MON_COMPTE_SUPPRIMER_CARTE,
                request).FireAndForget();

            await App.AppContext.ClearServicesOnLogoutAsync();

            var navService = DependencyService.Get<NavigationService>();
            navService.PushModal(new RefreshFidelityCardViewModel(() =>
            {
                App.DesyncSemaphore.Release();
            })
            {
                FidelityCardNumber = currentFidNumber,
                FirstName = currentFidFirstName
            },
            true, true);
            return null;
        }

        /// <summary>
        /// Same single-entry guard as the desync flow, using ReplaceFidSemaphore. It fires the
        /// remove-card request and shows an information dialog saying the card was replaced.
        /// Clearing services, releasing the semaphore and navigating to the Accueil tab happen only
        /// in the dialog's callback, so the semaphore stays taken until the user closes it. The
        /// method returns null.
        /// </summary>
        private async Task<ResponseType> HandleReplaceAccountResponseAsync<ResponseType>(string url)
                    where ResponseType : GenericResponse
        {
            Logger.WriteLog("********");
            Logger.WriteLog($"** <!> DETECTED Replace Account ! <!> ** url: {url}");
            Logger.WriteLog("********");
            if (App.ReplaceFidSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** Stop in Replace Account ! url: " + url + " ** ");
                return null;
            }

            await App.ReplaceFidSemaphore.WaitAsync();
            Logger.WriteLog("<!> ** Desync Account !, Show Popin : " + url + " ** ");

            var request = new RemoveFidelityCardPayload
            {
                Referentials = ReferentialList.RefreshReferentialsForLogout()
            };

            DependencyService.Get<HttpService>().Post<RemoveFidelityCardResponse>(
                ServiceDescriptor.MON_COMPTE_SUPPRIMER_CARTE,
                request).FireAndForget();

            string message = "Vous avez été déconnecté car votre carte de fidélité a été remplacée. Connectez-vous avec votre nouvelle carte pour continuer à profiter de tous vos avantages.";

            MessageHelper.DisplayInformation(string.Empty,
                message,
                async () =>
                    {
                        var navigationService = DependencyService.Get<NavigationService>();

                        await App.AppContext.ClearServicesOnLogoutAsync();

                        // The release happens after ClearServicesOnLogoutAsync finishes and before
                        // navigation, so a later code 61 can only start a new flow once the logout
                        // data is cleared.
                        App.ReplaceFidSemaphore.Release();

                        Messenger.Default.Send(new CurrentTabPageChangedMsg() {Tab = Tabs.Accueil});
                        navigationService.ReplaceViewFromTabControl(Tabs.Accueil, true);
                        navigationService.PopModal(true, true);
                        await navigationService.PopPopupAsync();
                    });

            return null;
        }

        /// <summary>
        /// Logs and reports the exception together with any response text, and shows the generic
        /// server-error banner unless silentErrorMode is set. When throwsOnServerException is set,
        /// it throws ServerException with code -1 and whatever response value had been set.
        /// Otherwise the caller goes on to return default(T).
        /// </summary>
        private void HandleGenericException<T>(string url, bool throwsOnServerException, bool silentErrorMode, T httpResponse, string responseString, Exception ex)
        {
            Logger.WriteLog(ex);

            var message = TextResources.Commun_Bandeau_ErreurServeur;

            TrackErrorService.SendHttpError(url, ex, string.Empty, responseString);

            if (!silentErrorMode)
            {
                Messenger.Default.Send(new DisplayStatusMessage(message, DisplayStatusMessage.Severity.Error));
            }
            if (throwsOnServerException)
            {
                throw new ServerException(-1, message, httpResponse);
            }
        }

        /// <summary>
        /// Only NetworkAccess.Internet passes. Any other state throws NoConnectionException
        /// carrying the no-internet text, after a warning banner unless silentErrorMode is set.
        /// </summary>
        private void CheckConnectivity(string url, bool silentErrorMode = false)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                Logger.WriteLog("*******");
                Logger.WriteLog("***** <!> Get with no connection : " + url);
                Logger.WriteLog("*******");
                var errorMsg = TextResources.Commun_Bandeau_PasInternet;

                if (!silentErrorMode)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(errorMsg, DisplayStatusMessage.Severity.Warning));
                }

                throw new NoConnectionException(errorMsg);
            }
        }

        /// <summary>
        /// Describes one multipart part for UploadFile: FileIdentifier is used as both the form
        /// field name and the file name, and MimeType becomes the part's Content-Type.
        /// </summary>
        public class FileToUpload
        {
            public byte[] FileBytes { get; set; }
            public string FileIdentifier { get; set; }
            public string MimeType { get; set; }

            public FileToUpload(byte[] fileBytes, string fileIdentifier, string mimeType)
            {
                this.FileBytes = fileBytes;
                this.FileIdentifier = fileIdentifier;
                this.MimeType = mimeType;
            }
        }
    }
}
