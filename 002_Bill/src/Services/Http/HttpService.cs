/*
 * Sends the app's HTTP calls through one shared HttpClient and turns responses into typed results,
 * bytes or external API objects. Every call except GetExternalApi first gets a device id and a
 * fresh request id in its query string. The typed Get and Post check connectivity, set headers
 * through the header middleware, replay the request when the BrareRio check reports a captcha, and
 * deserialize into a GenericResponse subtype. They then branch on the response Code: an invalid
 * token leads to re-authentication and a replay, while desync, replaced or deactivated account
 * codes log the user out behind their own App semaphores. Post paths wait on
 * App.AuthenticationSemaphore while it is held, and failures end in HandleGenericResponse or
 * HandleGenericException, which report, may show a banner and may throw ServerException.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.DeviceInfo;
using Bill.Services.Http;
using Bill.Services.Navigation;
using Bill.UI.Compte.Login;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace Bill.Services.Http
{
    public class HttpService
    {
        /// <summary>
        /// Static, so every HttpService instance sends through the same client. The HttpClient
        /// property below recreates it on first read if it has been set to null.
        /// </summary>
        private static HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Query-string key under which AddGenericParametersToQueryString writes the device id from
        /// DeviceInfoService.
        /// </summary>
        private const string MobikeKey = "MobileId";
        /// <summary>
        /// Query-string key for a GUID created each time a URL is built, so each send, replays
        /// included, carries a different value.
        /// </summary>
        public const string RequestKey = "RequestId";

        /// <summary>
        /// Values of GenericResponse.Code that typed Get and Post branch on after deserializing.
        /// Any other code goes straight on to HandleGenericResponse.
        /// </summary>
        public const int INVALID_TOKEN_CODE = 80;
        public const int DESYNC_ACCOUNT_CODE = 60;
        public const int REPLACE_ACCOUNT_CODE = 61;
        public const int DEACTIVATED_ACCOUNT_CODE = 63;

        /// <summary>
        /// Resolved once in the constructor. It sets the BrareRio and Galmetro headers, logs
        /// headers and turns response headers into a dictionary for the BrareRio check.
        /// </summary>
        private readonly HeaderMiddleware _headerMiddleware;

        /// <summary>
        /// Invoked directly when a typed Get or Post receives HTTP 503, so it must be assigned
        /// before such a response can arrive. The response is still parsed afterwards.
        /// </summary>
        internal Action OnServiceUnavailableRequested { get; set; }

        internal static HttpClient HttpClient
        {
            // Lazily recreates the shared client if it is null, so callers never read a null
            // client.
            get => _httpClient ?? (_httpClient = new HttpClient());
            set => _httpClient = value;
        }

        public HttpService()
        {
            // Requires a HeaderMiddleware registered with DependencyService before any HttpService
            // is constructed.
            _headerMiddleware = DependencyService.Get<HeaderMiddleware>();
        }

        /// <summary>
        /// Used only by the byte Get. It adds the generic query parameters, and only a POST gets
        /// data as a UTF-8 JSON body, so a GET built here has no content.
        /// </summary>
        private HttpRequestMessage BuildRequest(HttpMethod method, string? url, string? data = null)
        {
            url = AddGenericParametersToQueryString(url);

            HttpRequestMessage request = new HttpRequestMessage(method, url);

            if (HttpMethod.Post.Equals(method) is true)
            {
                request.Content = new StringContent(data, Encoding.UTF8, "application/json");
            }

            return request;
        }

        private string AddGenericParametersToQueryString(string? url)
        {
            var ub = new UriBuilder(url);

            var httpValueCollection = HttpUtility.ParseQueryString(ub.Query);
            httpValueCollection[MobikeKey] = DependencyService.Get<DeviceInfoService>().GetDeviceId();
            // A new GUID on every call. This is why replays that rebuild the URL from the same
            // input still get a distinct request id.
            httpValueCollection[RequestKey] = Guid.NewGuid().ToString();

            ub.Query = httpValueCollection.ToString();
            url = ub.ToString();

            return url;
        }

        /// <summary>
        /// Downloads raw bytes and returns them only for a success status. It returns null for a
        /// non-success status or any exception, so callers see failure only as null. Unlike the
        /// typed Get, it checks no connectivity and sets only the BrareRio headers.
        /// </summary>
        public async Task<byte[]> Get(string? url, CancellationToken? cancellationToken = default)
        {
        byte[] content = null;

            try
            {
                HttpResponse httpResponse;
                // The request is disposed when this block ends, after the response has been read
                // or the replay has returned.
                using (var request = BuildRequest(HttpMethod.Get, url))
                {
                    Logger.WriteLog($"CALL {request.Method} {url}");

                    _headerMiddleware.SetBrareRioHeaders(request);

                    // The token is nullable, so it is passed to SendAsync only when the caller
                    // supplied one.
                    using (var response = cancellationToken.HasValue
                        ? await HttpClient.SendAsync(request, cancellationToken.Value)
                        : await HttpClient.SendAsync(request))
                    {
                        httpResponse = new HttpResponse
                        {
                            StatusCode = Convert.ToInt32(response.StatusCode)
                        };

                        // INFO: BrareRio need to verify response is the last handler
                        if (await BrareRioVerifyResponseAsync(response) is false)
                        {
                            // A captcha was handled, so the same call is made again from the
                            // original url. That gives new generic parameters, and this response
                            // is disposed without its body being read.
                            return await Get(url, cancellationToken);
                        }

                        if (response.IsSuccessStatusCode)
                        {
                            httpResponse.Content = await response.Content.ReadAsByteArrayAsync();
                            Logger.WriteLog($"RESPONSE {url}: Length : {httpResponse.Content.Length}");
                        }
                        else
                        {
                            // On a non-success status, the reason phrase and full response text
                            // are logged and reported. The reason phrase is kept as the message,
                            // and no content is read.
                            Logger.WriteLog("ERROR : " + response.ReasonPhrase);
                            Logger.WriteLog(response.ToString());
                            TrackErrorService.SendHttpError(url, null, null, response.ToString(),
                                "HttpCode Not Success : " + response.ReasonPhrase);
                            httpResponse.Message = response.ReasonPhrase;
                        }
                    }
                }

                // The body is handed back only when HttpResponse.IsSuccessfull is true; otherwise
                // content stays null.
                content = httpResponse.IsSuccessfull ? httpResponse.Content : null;
            }
            catch (Exception e)
            {       
                // Every exception, including cancellation, is reported with the url and swallowed,
                // so the method returns null.
                TrackErrorService.SendHttpError(url, e, null, null);
            }

            return content;
        }

        /// <summary>
        /// Call a bill api with request descriptor, parse response and track technical errors
        /// </summary>
        /// <param name="serviceDescriptor">Request descriptor</param>
        /// <param name="throwsOnServerException">When enabled exceptions will be throw</param>
        /// <param name="silentErrorMode">Don't display UI error message when enabled</param>
        /// <param name="cancellationToken">Raise cancel exception the request has been cancel</param>
        /// <param name="payload">Object whose properties are added to query string</param>
        /// <typeparam name="ResponseType">Response type</typeparam>
        /// <returns>Response type instance</returns>
        public async Task<ResponseType> Get<ResponseType>(ServiceDescriptor serviceDescriptor,
            bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = default, object payload = null)
            where ResponseType : GenericResponse, new()
        {
            // Resolves the URL from the descriptor asynchronously, then uses the string overload
            // with the same options.
            var url = await serviceDescriptor.GetRequestUrl();
            return await Get<ResponseType>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload);
        }

        /// <summary>
        /// Typed GET. The flow is: connectivity check, URL with generic and payload parameters,
        /// headers, send, BrareRio replay check, entity-decoded JSON parse, response-code branch,
        /// then HandleGenericResponse. A NoConnectionException and the account-code branches return
        /// early without HandleGenericResponse.
        /// </summary>
        public async Task<ResponseType> Get<ResponseType>(string url,
            bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = default, object payload = null)
            where ResponseType : GenericResponse, new()
        {
            ResponseType httpResponse;

            try
            {
                // Throws NoConnectionException when offline; that is caught below and is either
                // rethrown or turned into an empty response.
                CheckConnectivity(url, silentErrorMode);

                // Generic parameters go in first and payload properties second. A payload property
                // named MobileId or RequestId therefore overwrites the generated value.
                var urlBuilt = AddGenericParametersToQueryString(url);
                if (payload != null)
                {
                    urlBuilt = AddCustomParametersToQueryString(payload, urlBuilt);
                }

                var request = new HttpRequestMessage(HttpMethod.Get, urlBuilt);
                // Both header sets are applied before logging so that the logged headers match
                // what is sent.
                _headerMiddleware.SetGalmetroHttpHeaders(request);
                _headerMiddleware.SetBrareRioHeaders(request);

                Logger.WriteLog($"CALL {request.Method} {urlBuilt}");
                _headerMiddleware.LogHeaders(request.Headers, request.Content?.Headers);

                using (var response = cancellationToken.HasValue
                    ? await HttpClient.SendAsync(request, cancellationToken.Value)
                    : await HttpClient.SendAsync(request))
                {
                    if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        OnServiceUnavailableRequested.Invoke();
                    }

                    // INFO: BrareRio need to verify response is the last handler
                    if (await BrareRioVerifyResponseAsync(response) is false)
                    {
                        // The replay starts from the original url and payload, so the query string
                        // is rebuilt with a new request id.
                        return await Get<ResponseType>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload);
                    }

                    var responseString = await response.Content.ReadAsStringAsync();

                    // The body's HTML entities are decoded before JSON parsing, each written back
                    // as JSON string text, so escaped entities in values reach the model as plain
                    // characters.
                    responseString = Regex.Replace(responseString, "&#?\\w+;", entity => HttpUtility.JavaScriptStringEncode(WebUtility.HtmlDecode(entity.Value)));
                    // The log shows the body after entity decoding, which is the text that is
                    // parsed.
                    Logger.WriteLog("RESPONSE " + url + ":" + Environment.NewLine + responseString);
                    // An empty or "null" body deserializes to null, and a new ResponseType stands
                    // in, so later code never sees a null response.
                    httpResponse = JsonConvert.DeserializeObject<ResponseType>(responseString) ?? new ResponseType();
                    // IsSuccessful reflects only the HTTP status; the body's Code is examined
                    // separately below.
                    httpResponse.IsSuccessful = response.IsSuccessStatusCode;
                }

                if (httpResponse.Code.HasValue)
                {
                    switch (httpResponse.Code)
                    {
                        // The replayed response replaces this one and still goes through
                        // HandleGenericResponse after the switch.
                        case INVALID_TOKEN_CODE:
                            httpResponse = await HandleInvalidTokenResponseAsync<ResponseType>(request.Method, url,
                                payload, null,
                                throwsOnServerException, silentErrorMode, cancellationToken);
                            break;
                        // Returns at once with default, which is null for a reference type, and
                        // skips HandleGenericResponse; the caller gets null.
                        case DESYNC_ACCOUNT_CODE:
                            return await HandleDesyncAccountResponseAsync<ResponseType>(url);
                        case REPLACE_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(
                                url, TextResources.Compte_Carte_Remplacer);
                        case DEACTIVATED_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(
                            url, TextResources.Compte_Carte_Dissocier);
                    }
                }
            }
            catch (NoConnectionException ex)
            {
                // No need to log for offline mode, it stress users
                if (throwsOnServerException)
                {
                    // A bare throw rethrows the same exception with its stack trace to callers
                    // that asked for exceptions.
                    throw;
                }

                // An offline request returns an empty response without error reporting or a
                // technical-error banner; only CheckConnectivity's warning may have been shown.
                return new ResponseType();
            }
            catch (Exception exception)
            {
                // Everything else, including JSON parse errors, cancellation and
                // AuthenticationException from the invalid-token path, is logged. It becomes an
                // empty response that HandleGenericResponse then evaluates.
                Logger.WriteLog("Error " + url + " :");
                Logger.WriteLog(exception);

                httpResponse = new ResponseType();
            }

            HandleGenericResponse(httpResponse, url, silentErrorMode, throwsOnServerException,
                "Problème lors de la récupération");

            return httpResponse;
        }

        /// <summary>
        /// Adds the payload's properties to an already built URL by reflection. For example, new {
        /// Page = 2, Filter = (string)null } adds Page=2 and leaves out Filter.
        /// </summary>
        private string AddCustomParametersToQueryString(object customPayload, string url)
        {
            var ub = new UriBuilder(url);

            var httpValueCollection = HttpUtility.ParseQueryString(ub.Query);

            // Every public property with a non-null value becomes a query key and overwrites any
            // existing key with the same name; values come from ToString.
            foreach (var property in customPayload.GetType().GetProperties())
            {
                // Reads each property without index arguments. The value's ToString provides the
                // query text, so a DateTime or number is formatted by the current culture.
                var value = property.GetValue(customPayload, null);
                if (value == null)
                {
                    continue;
                }

                httpValueCollection[property.Name] =
                    value.ToString();
            }

            ub.Query = httpValueCollection.ToString();
            url = ub.ToString();

            return url;
        }

        /// <summary>
        /// Resolves the URL from the descriptor asynchronously, then uses the string overload with
        /// every option passed through.
        /// </summary>
        public async Task<ResponseType> Post<ResponseType>(ServiceDescriptor serviceDescriptor, object payload = null,
            Action<string> actionOnNewTokenGeneration = null,
            bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = default,
            bool silentMaintenanceMode = false)
            where ResponseType : GenericResponse, new()
        {
            var url = await serviceDescriptor.GetRequestUrl();

            return await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, cancellationToken, silentMaintenanceMode);
        }


        /// <summary>
        /// Typed POST. It follows the same path as the typed Get, but adds the authentication gate
        /// before sending and a JSON body that is never empty. actionOnNewTokenGeneration receives
        /// the new token when an invalid-token response leads to re-authentication.
        /// </summary>
        public async Task<ResponseType> Post<ResponseType>(string url, object payload = null,
            Action<string> actionOnNewTokenGeneration = null,
            bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = default, bool silentMaintenanceMode = false)
            where ResponseType : GenericResponse, new()
        {
            // Starts empty so that logs and error reports have a string even when no payload is
            // given.
            var payloadString = string.Empty;

            ResponseType httpResponse;

            try
            {
                CheckConnectivity(url, silentErrorMode);

                var stopWatchRequest = new Stopwatch();
                stopWatchRequest.Start();

                // url is reassigned to the built form, so replays and handlers below get a URL
                // that already holds the generic parameters. Building it again just overwrites
                // those two keys.
                url = AddGenericParametersToQueryString(url);

                // Login have encrypted payload, they don t care about token refreshing, they are static
                if (!(payload is AuthenticationEncryptedPayload) &&
                    App.AuthenticationSemaphore.CurrentCount == 0)
                {
                    // A count of zero means another holder has the one-slot semaphore. This
                    // request waits for it and hands the slot straight back, so the semaphore
                    // works as a gate here rather than a lock.
                    Logger.WriteLog("<!> ** WAITING AuthenticationSemaphore  url: " + url + " ** ");
                    await App.AuthenticationSemaphore.WaitAsync();
                    App.AuthenticationSemaphore.Release(); // semaphore of one so we release immediatly

                    // Cancellation is checked only after the wait; a cancelled request returns
                    // default, which is null, without sending.
                    if (cancellationToken.HasValue)
                    {
                        if (cancellationToken.Value.IsCancellationRequested)
                        {
                            Logger.WriteLog("<!> ** OPERATION CANCELED url: " + url + " ** ");
                            return default;
                        }
                    }

                    // Null means no authentication result yet and lets the request through. Only
                    // an explicit false stops it, and the AuthenticationException is caught below
                    // and becomes an empty response.
                    if (AuthenticationService.IsLastAuthenticationSuccess.HasValue &&
                        AuthenticationService.IsLastAuthenticationSuccess == false)
                    {
                        Logger.WriteLog("<!> ** OPERATION STOPPED (Authentication Failed) url: " + url + " ** ");
                        throw new AuthenticationException();
                    }

                    Logger.WriteLog("<!> ** RESUME with new Token url: " + url + " ** ");
                }

                var request = new HttpRequestMessage(HttpMethod.Post, url);

                if (payload != null)
                {
                    // Null properties are left out of the JSON, so the server sees a field as
                    // absent rather than null.
                    payloadString = JsonConvert.SerializeObject(payload,
                        new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        });

                    request = new HttpRequestMessage(HttpMethod.Post, url)
                    {
                        Content = new StringContent(payloadString, Encoding.UTF8,
                            "application/json")
                    };
                }

                // A POST without a payload still sends "{}" as a JSON body.
                request.Content = request.Content ?? new StringContent("{}", Encoding.UTF8, "application/json");

                _headerMiddleware.SetGalmetroHttpHeaders(request);
                _headerMiddleware.SetBrareRioHeaders(request);

                Logger.WriteLog($"CALL {request.Method} {url}:{Environment.NewLine}{payloadString}");
                _headerMiddleware.LogHeaders(request.Headers, request.Content?.Headers);

                using (var response = cancellationToken.HasValue
                    ? await HttpClient.SendAsync(request, cancellationToken.Value)
                    : await HttpClient.SendAsync(request))
                {
                    if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        OnServiceUnavailableRequested.Invoke();
                    }

                    // INFO: BrareRio need to verify response is the last handler
                    if (await BrareRioVerifyResponseAsync(response) is false)
                    {
                        // The replay passes the already built url and the same payload.
                        // silentMaintenanceMode is not passed, so the replay uses its default of
                        // false.
                        return await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, cancellationToken);
                    }

                    stopWatchRequest.Start();

                    // The body is read to the end and then deserialized; an empty body gives null,
                    // which is replaced by a new ResponseType.
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        httpResponse = JsonConvert.DeserializeObject<ResponseType>(streamReader.ReadToEnd()) ??
                                                new ResponseType();
                        httpResponse.IsSuccessful = response.IsSuccessStatusCode;
                    }

                    stopWatchRequest.Stop();
                }

                if (httpResponse != null)
                {
                    if (httpResponse.Code.HasValue)
                    {
                        switch (httpResponse.Code)
                        {
                            // Unlike the typed Get, the token callback is passed, so it receives
                            // App.AppContext.Token once re-authentication succeeds.
                            case INVALID_TOKEN_CODE:
                                httpResponse = await HandleInvalidTokenResponseAsync<ResponseType>(
                                    request.Method, url, payload, actionOnNewTokenGeneration,
                                    throwsOnServerException, silentErrorMode, cancellationToken);
                                break;
                            case DESYNC_ACCOUNT_CODE:
                                // The account-code branches return their handler's default, which
                                // is null, and skip HandleGenericResponse.
                                return await HandleDesyncAccountResponseAsync<ResponseType>(url);
                            case REPLACE_ACCOUNT_CODE:
                                return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(
                                    url, TextResources.Compte_Carte_Remplacer);
                            case DEACTIVATED_ACCOUNT_CODE:
                                return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(
                                    url, TextResources.Compte_Carte_Dissocier);
                        }
                    }
                }
            }
            catch (NoConnectionException ex)
            {
                // Same contract as the typed Get: rethrow when asked, otherwise return an empty
                // response with no error handling.
                Logger.WriteLog("No connection error");
                if (throwsOnServerException)
                {
                    throw;
                }

                return new ResponseType();
            }
            catch (AuthenticationException exception)
            {
                // Raised by the authentication gate or by HandleAuthentificationSemaphoreAsync. It
                // yields an empty response that HandleGenericResponse still processes.
                Logger.WriteLog("Error " + url + " :");
                Logger.WriteLog(exception.ToString());
                Logger.WriteLog("********");

                httpResponse = new ResponseType();
            }
            catch (Exception exception)
            {
                Logger.WriteLog("Error " + url + " :");

                // Any exception that comes while the token is cancelled is treated as a
                // cancellation. The method returns an empty response and skips
                // HandleGenericResponse, so no banner is shown.
                if (cancellationToken.HasValue)
                {
                    if (cancellationToken.Value.IsCancellationRequested)
                    {
                        Logger.WriteLog("operation canceled");
                        return new ResponseType();
                    }
                }

                Logger.WriteLog(exception.ToString());
                Logger.WriteLog("********");

                httpResponse = new ResponseType();
            }

            HandleGenericResponse(httpResponse, url, silentErrorMode, throwsOnServerException,
                "Problème d'accès au serveur", payloadString, silentMaintenanceMode);

            return httpResponse;
        }

        /// <summary>
        /// Returns false when the BrareRio service showed a captcha for this response, which tells
        /// the caller to send the request again, and true otherwise. The check runs on the thread
        /// pool and is awaited, so the shared IsCaptchaDisplayed flag is read only after it ends.
        /// </summary>
        private async Task<bool> BrareRioVerifyResponseAsync(HttpResponseMessage response)
        {
            var brareRioService = DependencyService.Get<BrareRioService>();

            await Task.Run(async () =>
            {
                try
                {

                    // The status code and URL are read from the response itself, so this works for
                    // any call that passes through here.
                    if (brareRioService.VerifyResponse(_headerMiddleware.HeadersToDictionary(response.Headers),(int)response.StatusCode, response.RequestMessage.RequestUri.ToString()))
                    {
                        brareRioService.IsCaptchaDisplayed = true;
                        Logger.WriteLog($"BrareRio - Display captcha: {brareRioService.IsCaptchaDisplayed}");

                        // SendAsync is used with its default completion option, which buffers the
                        // body, so the typed Get and Post can read it again after this.
                        var content = await response.Content.ReadAsStringAsync();
                        await brareRioService.HandleResponse(_headerMiddleware.HeadersToDictionary(response.Headers),
                            (int)response.StatusCode, content, response.RequestMessage.RequestUri.ToString());
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed. If the flag was already set before
                    // HandleResponse threw, the method still returns false and the request is
                    // replayed.
                    Logger.WriteLog($"BrareRio - InterceptResponse failed: {e}");
                }
            });
            
            if (brareRioService.IsCaptchaDisplayed)
            {
                // INFO: Captcha was display, repeat the request
                brareRioService.IsCaptchaDisplayed = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// POSTs a JSON payload and returns the raw response bytes. It passes the same connectivity
        /// check and authentication gate as the typed Post, but has no BrareRio replay and no
        /// response-code branch. It returns null for a non-success status, cancellation at the gate
        /// or any exception.
        /// </summary>
        public async Task<byte[]> PostBytes(ServiceDescriptor serviceDescriptor,
            object payload, Action<object, string> actionOnNewTokenGeneration = null,
            bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = default)
        {
            byte[] content = null;
            string payloadString = string.Empty;

            // Starts empty so the catch block can log and report even when resolving the URL
            // throws.
            var url = string.Empty;

            try
            {
                url = await serviceDescriptor.GetRequestUrl();
                url = AddGenericParametersToQueryString(url);
                CheckConnectivity(url, silentErrorMode);

                if (!(payload is AuthenticationEncryptedPayload) && // Login have encrypted payload, they don t care about token refreshing, they are static
                    App.AuthenticationSemaphore.CurrentCount == 0)
                {
                    Logger.WriteLog("<!> ** WAITING AuthenticationSemaphore  url: " + url + " ** ");
                    await App.AuthenticationSemaphore.WaitAsync();
                    App.AuthenticationSemaphore.Release(); // semaphore of one so we release immediatly

                    if (cancellationToken.HasValue)
                    {
                        if (cancellationToken.Value.IsCancellationRequested)
                        {
                            Logger.WriteLog("<!> ** OPERATION CANCELED url: " + url + " ** ");
                            // Cancellation at the gate gives the same null result as a failure.
                            return null;
                        }
                    }

                    if (AuthenticationService.IsLastAuthenticationSuccess.HasValue &&
                        AuthenticationService.IsLastAuthenticationSuccess == false)
                    {
                        Logger.WriteLog("<!> ** OPERATION STOPPED (Authentication Failed) url: " + url + " ** ");
                        throw new AuthenticationException();
                    }

                    Logger.WriteLog("<!> ** RESUME with new Token url: " + url + " ** ");
                }

                // A null payload serializes to the JSON text null and is sent as that body.
                payloadString = JsonConvert.SerializeObject(payload,
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                HttpRequestMessage request =
                    new HttpRequestMessage(HttpMethod.Post,
                    url)
                    {
                        Content = new StringContent(payloadString, Encoding.UTF8,
                        "application/json")
                    };
                _headerMiddleware.SetGalmetroHttpHeaders(request);
                _headerMiddleware.SetBrareRioHeaders(request);

                Logger.WriteLog($"CALL {request.Method} {url}");
                _headerMiddleware.LogHeaders(request.Headers, request.Content?.Headers);

                HttpResponse httpResponse;
                using (HttpResponseMessage response = cancellationToken.HasValue
                    ? await HttpClient.SendAsync(request, cancellationToken.Value)
                    : await HttpClient.SendAsync(request))
                {
                    // Logs the request only after the response has arrived.
                    Logger.WriteLog(request.ToString());
                    httpResponse = new HttpResponse
                    {
                        StatusCode = Convert.ToInt32(response.StatusCode)
                    };

                    if (response.IsSuccessStatusCode)
                    {
                        httpResponse.Content = await response.Content.ReadAsByteArrayAsync();
                    }
                    else
                    {
                        Logger.WriteLog("ERROR : " + response.ReasonPhrase);
                        Logger.WriteLog(response.ToString());
                        TrackErrorService.SendHttpError(url, null, payloadString, response.ToString(),
                            "HttpCode Not Success : " + response.ReasonPhrase);
                        httpResponse.Message = response.ReasonPhrase;
                    }
                }

                content = httpResponse.IsSuccessfull ? httpResponse.Content : null;
            }
            catch (Exception exception)
            {
                Logger.WriteLog("Error " + url + " :");
                Logger.WriteLog(exception);

                // Every exception, including NoConnectionException and AuthenticationException, is
                // reported with the payload and swallowed, so the method returns null.
                TrackErrorService.SendHttpError(url, exception, payloadString);
            }

            return content;
        }

        /// <summary>
        /// Posts caller-serialized JSON to an external URL and deserializes the reply into T. The
        /// generic query parameters are added, but no middleware headers, BrareRio check or
        /// authentication gate. Returns default(T) when a failure is not rethrown.
        /// </summary>
        public async Task<T> PostExternalApi<T>(string? url, string payloadString,
            bool throwsOnServerException = false, bool silentErrorMode = false)
        {
            T httpResponse = default;

            var textResponse = string.Empty;
            try
            {
                url = AddGenericParametersToQueryString(url);
                CheckConnectivity(url, silentErrorMode);

                var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(payloadString, Encoding.UTF8,
                        "application/json")
                };

                Logger.WriteLog($"CALL {request.Method} {url}:{Environment.NewLine}{payloadString}");

                using (var response = await HttpClient.SendAsync(request))
                {
                    // A non-success status throws HttpRequestException, which goes to
                    // HandleGenericException like any other failure.
                    response.EnsureSuccessStatusCode();
                    JsonSerializer serializer = new JsonSerializer();
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (StreamReader streamReader = new StreamReader(stream))
                    using (JsonReader reader = new JsonTextReader(streamReader))
                    {
                        textResponse = reader.ToString();
                        // Deserializes straight from the stream without HTML entity decoding; a
                        // JSON null gives default(T).
                        httpResponse = serializer.Deserialize<T>(reader);
                    }
                }

                // Logs the result serialized again, not the raw body.
                Logger.WriteLog(JsonConvert.SerializeObject(httpResponse));

                return httpResponse;
            }
            catch (NoConnectionException ex)
            {
                if (throwsOnServerException)
                {
                    throw;
                }

                // Offline calls skip HandleGenericException, so there is no error report or
                // server-error banner.
                return default(T);
            }
            catch (Exception exception)
            {
                HandleGenericException(url, throwsOnServerException, silentErrorMode, httpResponse, textResponse, exception);
            }

            return default(T);
        }

        /// <summary>
        /// GETs an external URL as given, with no generic query parameters or middleware headers,
        /// and returns the parsed JSON as T. With forgetResponse set, the body is never read and
        /// default(T) is returned, so success shows only as the absence of an exception.
        /// </summary>
        public async Task<T> GetExternalApi<T>(string? url, CancellationToken? cancellationToken = null,
            bool throwsOnServerException = false,
            bool silentErrorMode = false, bool forgetResponse = false)
        {
            T httpResponse = default;

            var textResponse = string.Empty;
            try
            {
                CheckConnectivity(url, silentErrorMode);

                Logger.WriteLog("CALL GET " + url);

                using (var response = cancellationToken.HasValue
                    ? await HttpClient.GetAsync(url, cancellationToken.Value)
                    : await HttpClient.GetAsync(url))
                {
                    response.EnsureSuccessStatusCode();
                    if (forgetResponse is false)
                    {
                        textResponse = await response.Content.ReadAsStringAsync();

                        // Each HTML entity is decoded and escaped for a JSON string. For example,
                        // &quot; inside a value becomes \" in the JSON text and a plain double
                        // quote after parsing.
                        textResponse = Regex.Replace(textResponse, "&#?\\w+;", entity => HttpUtility.JavaScriptStringEncode(WebUtility.HtmlDecode(entity.Value)));
                        Logger.WriteLog("RESPONSE " + url + ":" + Environment.NewLine + textResponse);
                        httpResponse = JsonConvert.DeserializeObject<T>(textResponse);
                    }
                }

                return httpResponse;
            }
            catch (NoConnectionException ex)
            {
                if (throwsOnServerException)
                {
                    throw;
                }

                return default(T);
            }
            catch (Exception exception)
            {
                HandleGenericException(url, throwsOnServerException, silentErrorMode,
                    httpResponse, textResponse, exception);
            }

            return default(T);
        }

        /// <summary>
        /// Called at the end of the typed Get and Post. A null response or one with a technical
        /// server error is reported, shown unless silentErrorMode is set, and turned into
        /// ServerException when requested. A maintenance response then shows the server-unavailable
        /// banner unless silentMaintenanceMode is set.
        /// </summary>
        private void HandleGenericResponse<ResponseType>(ResponseType? httpResponse, string? url,
            bool silentErrorMode, bool throwsOnServerException, string uiMessageError, string payloadString = null,
            bool silentMaintenanceMode = false)
            where ResponseType : GenericResponse
        {
            if (httpResponse == null || httpResponse.HasTechnicalServerError())
            {
                TrackErrorService.SendHttpError(url, null, payloadString, httpResponse?.ErrorMsg,
                    "BILL : Technical Error");

                if (!silentErrorMode)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(uiMessageError,
                        DisplayStatusMessage.Severity.Error));
                }

                if (throwsOnServerException)
                {
                    // A null response gives code -1. Because this throws before the maintenance
                    // check, a response that is both failing and in maintenance shows no
                    // maintenance banner when exceptions are requested.
                    throw new ServerException(httpResponse?.Code ?? -1, uiMessageError, httpResponse);
                }
            }

            // silentErrorMode does not hide this banner; only silentMaintenanceMode does, and the
            // typed Get never passes it.
            if (!silentMaintenanceMode && httpResponse?.IsInMaintenance() == true)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_ErreurServerIndisponible_Message,
                    DisplayStatusMessage.Severity.Error));
            }
        }

        /// <summary>
        /// Waits for or performs re-authentication, hands the new token to the callback, then sends
        /// the original request again. It returns default when cancelled while waiting, and lets
        /// AuthenticationException from a failed authentication propagate to the caller's catch.
        /// </summary>
        private async Task<ResponseType> HandleInvalidTokenResponseAsync<ResponseType>(HttpMethod httpMethod,
           string url, object payload, Action<string> actionOnNewTokenGeneration,
           bool throwsOnServerException, bool silentErrorMode, CancellationToken? cancellationToken)
               where ResponseType : GenericResponse, new()
        {
            if (await HandleAuthentificationSemaphoreAsync(url, cancellationToken) is false)
            {
                return default(ResponseType);
            }

            if (actionOnNewTokenGeneration != null)
            {
                actionOnNewTokenGeneration(App.AppContext.Token);
            }

            // Methods are compared by name. A Post replay loses the cancellation token and
            // silentMaintenanceMode.
            return httpMethod.Method == HttpMethod.Get.Method
                ? await Get<ResponseType>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload)
                : await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException,
                    silentErrorMode);
        }

        /// <summary>
        /// If the semaphore is held, another holder is re-authenticating, so this waits for it and
        /// releases it at once. Otherwise it calls AuthenticationService.Authenticate itself.
        /// Either way it then checks the last result and throws AuthenticationException only on an
        /// explicit failure.
        /// </summary>
        private async Task<bool> HandleAuthentificationSemaphoreAsync(string url, CancellationToken? cancellationToken)
        {
            Logger.WriteLog("********");
            Logger.WriteLog("** <!> EXPIRED TOKEN <!> ** url: " + url);
            Logger.WriteLog("********");

            if (App.AuthenticationSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** WAITING in invalid token AuthenticationSemaphore url: " + url + " ** ");
                await App.AuthenticationSemaphore.WaitAsync();
                App.AuthenticationSemaphore.Release(); // semaphore of one so we release immediatly

                if (cancellationToken.HasValue)
                {
                    if (cancellationToken.Value.IsCancellationRequested)
                    {
                        Logger.WriteLog("<!> ** OPERATION CANCELED url: " + url + " ** ");
                        return false;
                    }
                }
            }
            else
            {
                Logger.WriteLog("Invalid Token, authenticate and replay : " + url);
                // This branch does not take the semaphore itself; it authenticates with
                // App.AppContext.IdMagasin.
                await AuthenticationService.Authenticate(App.AppContext.IdMagasin);
            }

            if (AuthenticationService.IsLastAuthenticationSuccess.HasValue)
            {
                if (!AuthenticationService.IsLastAuthenticationSuccess.Value)
                {
                    Logger.WriteLog("<!> ** OPERATION STOPPED (Authentication Failed) url: " + url + " ** ");
                    throw new AuthenticationException();
                }
            }

            Logger.WriteLog("<!> ** RESUME after Authentication url: " + url + " ** ");
            return true;
        }

        /// <summary>
        /// Handles a desync response for at most one caller at a time. Later callers return default
        /// at once without waiting while the slot is taken. The slot is taken here and released
        /// only when the RefreshFidelityCardViewModel callback runs, so desync responses are
        /// dropped until that modal's callback fires.
        /// </summary>
        private async Task<ResponseType> HandleDesyncAccountResponseAsync<ResponseType>(string url) where ResponseType : GenericResponse
        {
            Logger.WriteLog("********");
            Logger.WriteLog("** <!> DETECTED Desync Account ! <!> ** url: " + url);
            Logger.WriteLog("********");

            if (App.DesyncSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** Stop in Desync Account ! url: " + url + " ** ");
                return default(ResponseType);
            }

            await App.DesyncSemaphore.WaitAsync();

            Logger.WriteLog("<!> ** Desync Account !, Show UI : " + url + " ** ");

            // INFO: Get fidelity card information before logging out
            var fidNumber = App.AppContext.FidelityCardNumber;
            var firstName = App.AppContext?.CurrentAccount?.Infos?.FirstName;

            // The disconnect request is not awaited and its result is ignored; it goes through the
            // typed Post with default options.
            DependencyService.Get<HttpService>()
                .Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_DECONNECTER_CARTE_FID).FireAndForget();

            // Runs after the card number and first name were copied, because clearing services on
            // logout clears App.AppContext state.
            await App.AppContext.ClearServicesOnLogoutAsync();

            // The modal owns the semaphore release through its callback.
            DependencyService.Get<NavigationService>().PushModal(
                new RefreshFidelityCardViewModel(() =>
                {
                    App.DesyncSemaphore.Release();
                })
                {
                    FidelityCardNumber = fidNumber,
                    FirstName = firstName
                }, true);

            return default(ResponseType);
        }

        /// <summary>
        /// Shows an information message with the given description for a replaced or deactivated
        /// card, admitting one caller at a time through ReplaceFidSemaphore. Other callers return
        /// default while it is taken. The slot is released inside the close callback after logout
        /// cleanup and before navigation, so a new alert can follow even while the navigation is
        /// still running.
        /// </summary>
        private async Task<ResponseType> HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(string url, string description)
            where ResponseType : GenericResponse
        {
            Logger.WriteLog("********");
            Logger.WriteLog("** <!> DETECTED Replace Account ! <!> ** url: " + url);
            Logger.WriteLog("********");

            if (App.ReplaceFidSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** Stop in Replace Account ! url: " + url + " ** ");
                return default(ResponseType);
            }

            await App.ReplaceFidSemaphore.WaitAsync();

            Logger.WriteLog("<!> ** Fidelity card was replace !, Show system alert to infom : " + url + " ** ");

            MessageHelper.DisplayInformation(title: string.Empty, description,
                closed: async () =>
                {
                    var navigationService = DependencyService.Get<NavigationService>();

                    await App.AppContext.ClearServicesOnLogoutAsync();

                    App.ReplaceFidSemaphore.Release();

                    // After closing, the user lands on the home tab, and the current modal and
                    // popup are dismissed.
                    navigationService.SelectTab(Tabs.Accueil);
                    navigationService.PopModal();
                    await navigationService.PopPopupAsync();
                });

            return default(ResponseType);
        }

        /// <summary>
        /// Error path for the external API calls. It logs and reports the exception with the text
        /// read so far, shows the generic server error banner unless silent, and throws
        /// ServerException with code -1 when requested. The response is attached only if T is a
        /// GenericResponse; otherwise the cast gives null.
        /// </summary>
        private void HandleGenericException<T>(string url, bool throwsOnServerException, bool silentErrorMode,
            T httpResponse, string textResponse, Exception exception)
        {
            Logger.WriteLog(exception);
            var msg = TextResources.Commun_Bandeau_ErreurServeur;

            TrackErrorService.SendHttpError(url, exception, string.Empty, textResponse);
            
            if (!silentErrorMode)
            {
                Messenger.Default.Send(new DisplayStatusMessage(msg,
                    DisplayStatusMessage.Severity.Error));
            }

            if (throwsOnServerException)
            {
                throw new ServerException(-1, msg, httpResponse as GenericResponse);
            }
        }

        /// <summary>
        /// Only NetworkAccess.Internet passes. None, Unknown, Local and ConstrainedInternet post a
        /// warning banner unless silent and throw NoConnectionException, which each caller catches.
        /// </summary>
        private void CheckConnectivity(string url, bool silentErrorMode = false)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.None ||
                Connectivity.NetworkAccess == NetworkAccess.Unknown ||
                Connectivity.NetworkAccess == NetworkAccess.Local ||
                Connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet)
            {
                Logger.WriteLog("*******");
                Logger.WriteLog("***** <!> Get with no connection : " + url);
                Logger.WriteLog("*******");
                var msg = TextResources.Commun_Bandeau_PasInternet;

                if (!silentErrorMode)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(msg,
                        DisplayStatusMessage.Severity.Warning));
                }

                throw new NoConnectionException(msg);
            }
        }

        /// <summary>
        /// Holds the bytes, identifier and MIME type of one file; the constructor sets all three
        /// and the setters allow later changes.
        /// </summary>
        public class FileToUpload
        {
            public FileToUpload(Byte[] fileBytes, string fileIdentifier, string mimeType)
            {
                FileBytes = fileBytes;
                FileIdentifier = fileIdentifier;
                MimeType = mimeType;
            }

            public byte[] FileBytes { get; set; }

            public string FileIdentifier { get; set; }
            public string MimeType { get; set; }
        }
    }
}
