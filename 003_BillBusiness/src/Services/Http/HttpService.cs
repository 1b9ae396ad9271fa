/*
 * Sends the app's HTTP calls through one shared HttpClient and turns server answers into typed
 * results, UI messages and account actions. Before sending, each request gets a device id and a
 * fresh request id in its query string. Most calls also get headers from HeaderMiddleware. After
 * the answer arrives, most typed calls ask BrareRioService to check it, and the whole call is
 * replayed when a captcha was handled. The typed Get and Post parse JSON into a GenericResponse
 * subclass and act on its Code. Code 80 re-authenticates behind AppContext.AuthenticationSemaphore
 * and replays the call, while 60, 61 and 63 log the user out or alert them, each behind its own
 * semaphore. Failures end in HandleGenericResponse or HandleGenericException, which report to
 * TrackErrorService, may post a DisplayStatusMessage through the MvvmLight Messenger and may throw
 * ServerException. The three callback properties are invoked with no null check, so the owner must
 * set them before such answers arrive.
 */
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Services.Http
{
    public class HttpService
    {
        /// <summary>
        /// One client shared by every HttpService instance, so connection reuse and timeouts are
        /// common to all calls; the property below creates a new client if someone assigns null.
        /// </summary>
        private static HttpClient _httpClient = new HttpClient();
        public static HttpClient HttpClient { get => _httpClient ?? (_httpClient = new HttpClient()); set => _httpClient = value; }
        /// <summary>
        /// Query-string key that carries the device id; RequestKey carries a new Guid on every
        /// send, so a replayed call has a different request id from the first attempt.
        /// </summary>
        private const string MobikeKey = "MobileId";
        public const string RequestKey = "RequestId";

        /// <summary>
        /// Values of GenericResponse.Code that the typed Get, Post and UploadFile act on; any other
        /// code passes through to HandleGenericResponse unchanged.
        /// </summary>
        public const int INVALID_TOKEN_CODE = 80;
        public const int DESYNC_ACCOUNT_CODE = 60;
        public const int REPLACE_ACCOUNT_CODE = 61;
        public const int DEACTIVATED_ACCOUNT_CODE = 63;

        /// <summary>
        /// One part of a multipart upload; FileIdentifier is used as both the form field name and
        /// the file name of that part.
        /// </summary>
        public class FileToUpload
        {
            public byte[] FileBytes { get; set; }
            public string FileIdentifier { get; set; }
            public string MimeType { get; set; }

            public FileToUpload(byte[] fileBytes, string fileIdentifier, string mimeType)
            {
                FileBytes = fileBytes;
                FileIdentifier = fileIdentifier;
                MimeType = mimeType;
            }
        }

        /// <summary>
        /// Resolved once at construction and used by every request that carries middleware headers.
        /// </summary>
        private readonly HeaderMiddleware _headerMiddleware;

        /// <summary>
        /// Invoked when a typed Get or Post sees HTTP 503; processing of that response continues
        /// afterwards.
        /// </summary>
        public Action OnServiceUnavailableRequested { get; set; }
        /// <summary>
        /// Receives the card number and first name captured before a code-60 logout clears them.
        /// </summary>
        public Action<string, string> OnRefreshLoginRequested { get; set; }
        /// <summary>
        /// Awaited when the user acknowledges the alert shown for codes 61 and 63.
        /// </summary>
        public Func<Task> OnLogoutRequestedAsync { get; set; }

        public HttpService()
        {
            _headerMiddleware = DependencyService.Get<HeaderMiddleware>();
        }

        /// <summary>
        /// Only the byte-returning Get uses this; for GET the data argument is ignored and no
        /// content is attached.
        /// </summary>
        private HttpRequestMessage BuildRequest(HttpMethod method, string url, string data = null)
        {
            url = AddGenericParametersToQueryString(url);

            var message = new HttpRequestMessage(method, url);
            if (HttpMethod.Post.Equals(method))
            {
                message.Content = new StringContent(data, Encoding.UTF8, "application/json");
            }
            return message;
        }

        /// <summary>
        /// Parses the current query, then sets both generic keys with the indexer, which replaces
        /// an existing value instead of appending. Because of this, passing an already augmented
        /// URL back in, as the Post replays do, leaves one MobileId and one RequestId, with the
        /// RequestId renewed. For "…/api?x=1" the result keeps x=1 and adds both keys, URL-encoded
        /// by the collection's ToString.
        /// </summary>
        private string AddGenericParametersToQueryString(string url)
        {
            UriBuilder uur = new UriBuilder(url);
            NameValueCollection queryParams = HttpUtility.ParseQueryString(uur.Query);

            // The device id is fetched from DeviceInfoService on every call rather than cached
            // here.
            queryParams[MobikeKey] = DependencyService.Get<DeviceInfoService>().GetDeviceId();
            queryParams[RequestKey] = Guid.NewGuid().ToString();

            uur.Query = queryParams.ToString();
            url = uur.ToString();

            return url;
        }

        /// <summary>
        /// Returns the raw body bytes on a 2xx answer and null on any other status or exception.
        /// Unlike the typed calls, it does no connectivity check, adds no Galmetro headers and
        /// posts no UI message. Failures are only logged and reported to TrackErrorService.
        /// </summary>
        public async Task<byte[]> Get(string url, CancellationToken? cancellationToken = null)
        {
            byte[] content = null;
            try
            {
                HttpResponse httpResponse;
                // A new request message is built on each attempt; HttpClient refuses to send the
                // same HttpRequestMessage twice, so the replay below starts again from
                // BuildRequest.
                using (HttpRequestMessage request = BuildRequest(HttpMethod.Get, url))
                {
                    Logger.WriteLog($"CALL {request.Method} {url}");

                    // Only the BrareRio headers are set here; the typed calls also add the
                    // Galmetro headers.
                    _headerMiddleware.SetBrareRioHeaders(request);

                    HttpResponseMessage response;
                    if (cancellationToken != null)
                    {
                        response = await HttpClient.SendAsync(request, cancellationToken.Value);
                    }
                    else
                    {
                        response = await HttpClient.SendAsync(request);
                    }

                    using (response)
                    {
                        httpResponse = new HttpResponse
                        {
                            StatusCode = Convert.ToInt32(response.StatusCode)
                        };

                        if (!await BrareRioVerifyResponseAsync(response))
                        {
                            // The replay is a full recursive call with the original URL and token,
                            // so each failed verification costs another round trip and a new
                            // RequestId.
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

                            TrackErrorService.SendHttpError(url, null, null, response.ToString(), "HttpCode Not Success : " + response.ReasonPhrase);

                            httpResponse.Message = response.ReasonPhrase;
                        }
                    }
                }

                // Content is kept only when HttpResponse reports success, so callers see null for
                // both transport errors and non-2xx statuses.
                content = httpResponse.IsSuccessfull ? httpResponse.Content : null;
            }
            catch (Exception e)
            {
                TrackErrorService.SendHttpError(url, e, null, null, null);
            }

            return content;
        }

        /// <summary>
        /// Resolves the descriptor's URL asynchronously, then uses the string overload with every
        /// option unchanged.
        /// </summary>
        public async Task<ResponseType> Get<ResponseType>(ServiceDescriptor serviceDescriptor, bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = null, object payload = null) where ResponseType : GenericResponse, new()
        {
            string url = await serviceDescriptor.GetRequestUrl();
            return await Get<ResponseType>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload);
        }

        /// <summary>
        /// Typed GET. It checks connectivity, adds the generic and payload query parameters, sets
        /// the headers and sends the request. The answer is then checked by BrareRio, the JSON body
        /// is parsed after decoding HTML entities, and the server Code is acted on.
        /// HandleGenericResponse runs last unless a code-60/61/63 handler, a missing connection or
        /// a cancellation returned earlier.
        /// </summary>
        public async Task<ResponseType> Get<ResponseType>(string url, bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = null, object payload = null) where ResponseType : GenericResponse, new()
        {
            bool hasExceptionOccured = false;
            ResponseType httpResponse;

            try
            {
                // Throws NoConnectionException when offline, which the first catch below turns
                // into an empty ResponseType or rethrows.
                CheckConnectivity(url, silentErrorMode);

                // The bare url is kept for logs, replays and error reports, while url_params, with
                // the generic and payload parameters, is what gets sent.
                string url_params = AddGenericParametersToQueryString(url);

                if (payload != null)
                {
                    // Payload properties are written after the generic keys, so a payload property
                    // named MobileId or RequestId would overwrite them.
                    url_params = AddCustomParametersToQueryString(payload, url_params);
                }

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url_params);


                // The Galmetro headers go first and the BrareRio headers second; both are set on
                // the request before it is logged, so the log shows what is sent.
                _headerMiddleware.SetGalmetroHttpHeaders(request);
                _headerMiddleware.SetBrareRioHeaders(request);

                Logger.WriteLog($"CALL {request.Method} {url_params}");
                _headerMiddleware.LogHeaders(request.Headers, request.Content?.Headers);


                HttpResponseMessage response;

                if (cancellationToken != null)
                {
                    response = await HttpClient.SendAsync(request, cancellationToken.Value);
                }
                else
                {
                    response = await HttpClient.SendAsync(request);
                }
                string content;
                using (response)
                {
                    // A 503 only triggers the callback; the body is still read and parsed below,
                    // and HandleGenericResponse still runs on it.
                    if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        OnServiceUnavailableRequested.Invoke();
                    }

                    if (!await BrareRioVerifyResponseAsync(response))
                    {
                        // The retry passes the same payload, so custom query parameters from the
                        // first call are kept on the replay.
                        return await Get<ResponseType>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload);
                    }

                    content = await response.Content.ReadAsStringAsync();
                    // HTML entities are decoded before parsing, each written back as JSON string
                    // text, so an encoded quote inside a string value stays inside it.
                    content = Regex.Replace(content, "&#?\\w+;", entity => HttpUtility.JavaScriptStringEncode(WebUtility.HtmlDecode(entity.Value)));

                    // The logged body is the decoded text that is actually parsed, not the raw
                    // server bytes.
                    Logger.WriteLog($"RESPONSE {url}:{System.Environment.NewLine}{content}");

                    // An empty body or a literal JSON null gives an empty ResponseType, so Code
                    // can be read safely; IsSuccessful then reflects only the HTTP status, not the
                    // body.
                    httpResponse = JsonConvert.DeserializeObject<ResponseType>(content) ?? new ResponseType();
                    httpResponse.IsSuccessful = response.IsSuccessStatusCode;
                }

                // Code 80 replaces httpResponse with the replayed result and still falls through
                // to HandleGenericResponse. The account codes return at once, skipping it, and
                // their handlers return default, which is null for these reference types.
                if (httpResponse.Code != null)
                {
                    switch (httpResponse.Code.Value)
                    {
                        case INVALID_TOKEN_CODE:
                            // The bare url and the payload are handed over, so the replayed Get
                            // rebuilds all query parameters with a new RequestId.
                            httpResponse = await HandleInvalidTokenResponseAsync<ResponseType>(request.Method, url, payload, null, throwsOnServerException, silentErrorMode, cancellationToken);
                            break;

                        case DESYNC_ACCOUNT_CODE:
                            return await HandleDesyncAccountResponseAsync<ResponseType>(url);

                        case REPLACE_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(url, TextResources.Compte_Carte_Remplacer);

                        case DEACTIVATED_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(url, TextResources.Compte_Carte_Dissocier);
                    }
                }
            }
            catch (NoConnectionException)
            {
                // The offline warning was already posted by CheckConnectivity, so this path skips
                // HandleGenericResponse and the technical-error report.
                if (throwsOnServerException)
                {
                    throw;
                }

                return new ResponseType();
            }
            catch (Exception e)
            {
                Logger.WriteLog($"Error {url} :");
                Logger.WriteLog(e);
                // A canceled SendAsync surfaces here as an exception. It is treated as a quiet
                // empty result only when the caller's token reports cancellation; a timeout with
                // no token, or with a token that was not canceled, takes the error path.
                if (cancellationToken != null && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog("operation canceled");
                    return new ResponseType();
                }
                else
                {
                    httpResponse = new ResponseType();
                    // Marks the failure so HandleGenericResponse reports it even though the empty
                    // response carries no error code.
                    hasExceptionOccured = true;
                }
            }

            // Runs for normal answers, code-80 replays and general exceptions, using the GET error
            // text.
            HandleGenericResponse(httpResponse, url, hasExceptionOccured, silentErrorMode, throwsOnServerException, TextResources.Technical_Server_Error, null, false);

            return httpResponse;
        }

        /// <summary>
        /// Reads every public property of the payload by reflection and writes its value's ToString
        /// result under the JsonProperty name when present, else under the property name. For
        /// example, a property Page marked [JsonProperty("p")] holding 2 adds p=2, replacing any p
        /// already in the URL. ToString uses the current culture, so a double 1.5 becomes "1,5"
        /// under a culture with a decimal comma.
        /// </summary>
        private string AddCustomParametersToQueryString(object customPayload, string url)
        {
            UriBuilder uur = new UriBuilder(url);
            NameValueCollection queryParams = HttpUtility.ParseQueryString(uur.Query);

            foreach (PropertyInfo prop in customPayload.GetType().GetProperties())
            {
                string propName = prop.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? prop.Name;
                // A property whose value is null is left out of the query string.
                object propValue = prop.GetValue(customPayload, null);
                if (propValue != null)
                {
                    queryParams[propName] = propValue.ToString();
                }
            }

            uur.Query = queryParams.ToString();
            url = uur.ToString();

            return url;
        }

        /// <summary>
        /// Resolves the descriptor's URL asynchronously, then uses the string overload with every
        /// option passed through.
        /// </summary>
        public async Task<ResponseType> Post<ResponseType>(
            ServiceDescriptor serviceDescriptor,
            object payload = null,
            Action<string> actionOnNewTokenGeneration = null,
            bool throwsOnServerException = false,
            bool silentErrorMode = false,
            CancellationToken? cancellationToken = null,
            bool silentMaintenanceMode = false,
            bool forceRefreshTokenIfInvalid = true) where ResponseType : GenericResponse, new()
        {
            string url = await serviceDescriptor.GetRequestUrl();

            return await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, cancellationToken, silentMaintenanceMode, forceRefreshTokenIfInvalid);
        }

        /// <summary>
        /// Typed POST. It has the same connectivity check, headers, BrareRio replay, code handling
        /// and HandleGenericResponse step as the typed Get. Before sending, it also waits while an
        /// authentication holds AuthenticationSemaphore, and it sends the payload as JSON instead
        /// of query parameters.
        /// </summary>
        public async Task<ResponseType> Post<ResponseType>(string url, object payload = null, Action<string> actionOnNewTokenGeneration = null, bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = null, bool silentMaintenanceMode = false, bool forceRefreshTokenIfInvalid = true) where ResponseType : GenericResponse, new()
        {
            bool hasExceptionOccured = false;
            // Stays empty when there is no payload; it is what the log and error reports show for
            // the body.
            string payloadString = string.Empty;
            ResponseType httpResponse;
            try
            {
                CheckConnectivity(url, silentErrorMode);
                var stopWatchRequest = new Stopwatch();
                stopWatchRequest.Start();

                // url is reassigned here, so every later replay and the code-80 handler receive
                // the augmented URL; the indexer-based merge renews RequestId rather than
                // duplicating it.
                url = AddGenericParametersToQueryString(url);
                // A count of zero means another caller holds the semaphore for an authentication.
                // Taking it and releasing it at once makes it a gate: this call waits for the
                // authentication to finish but does not keep the slot. Requests carrying
                // AuthenticationEncryptedPayload skip the gate, so they go through while the
                // semaphore is taken.
                if (!(payload is AuthenticationEncryptedPayload) && AppContext.AuthenticationSemaphore.CurrentCount == 0)
                {
                    Logger.WriteLog("<!> ** WAITING AuthenticationSemaphore " + " url: " + url + " ** ");
                    await AppContext.AuthenticationSemaphore.WaitAsync();
                    AppContext.AuthenticationSemaphore.Release();
                    // Returns default, which is null for these response types, unlike the other
                    // early exits that return an empty ResponseType.
                    if (cancellationToken != null && cancellationToken.Value.IsCancellationRequested)
                    {
                        Logger.WriteLog("<!> ** OPERATION CANCELED url: " + url + " ** ");
                        return default(ResponseType);
                    }

                    // A null result means no authentication outcome is recorded yet and the call
                    // goes ahead; only an explicit false stops it with the exception caught below.
                    if (AuthenticationService.IsLastAuthenticationSuccess != null && !AuthenticationService.IsLastAuthenticationSuccess.Value)
                    {
                        Logger.WriteLog("<!> ** OPERATION STOPPED (Authentication Failed) url: " + url + " ** ");
                        throw new AuthenticationException();
                    }
                    Logger.WriteLog("<!> ** RESUME with new Token url: " + url + " ** ");
                }
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);

                if (payload != null)
                {
                    // Properties whose value is null are left out of the JSON body.
                    payloadString = JsonConvert.SerializeObject(payload, new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    request = new HttpRequestMessage(HttpMethod.Post, url)
                    {
                        Content = new StringContent(payloadString, Encoding.UTF8, "application/json")
                    };
                }
                // With no payload the body is the empty JSON object "{}", so the server always
                // gets a JSON content type and body.
                request.Content = request.Content ?? new StringContent("{}", Encoding.UTF8, "application/json");
                _headerMiddleware.SetGalmetroHttpHeaders(request);
                _headerMiddleware.SetBrareRioHeaders(request);

                Logger.WriteLog($"CALL {request.Method} {url}:{System.Environment.NewLine}{payloadString}");
                _headerMiddleware.LogHeaders(request.Headers, request.Content?.Headers);

                HttpResponseMessage response;

                if (cancellationToken != null)
                {
                    response = await HttpClient.SendAsync(request, cancellationToken.Value);
                }
                else
                {
                    response = await HttpClient.SendAsync(request);
                }

                using (response)
                {
                    if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        OnServiceUnavailableRequested.Invoke();
                    }

                    if (!await BrareRioVerifyResponseAsync(response))
                    {
                        // The replay is sent with the augmented url, which gets a new RequestId,
                        // and the same payload and callback.
                        return await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, cancellationToken);
                    }

                    stopWatchRequest.Start();
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        // Unlike the typed Get, the body is parsed as is, with no HTML-entity
                        // decoding; a null parse gives an empty ResponseType as there.
                        httpResponse = JsonConvert.DeserializeObject<ResponseType>(reader.ReadToEnd()) ?? new ResponseType();
                        httpResponse.IsSuccessful = response.IsSuccessStatusCode;
                    }
                    stopWatchRequest.Stop();
                }

                if (httpResponse != null && httpResponse.Code != null)
                {
                    switch (httpResponse.Code.Value)
                    {
                        // When forceRefreshTokenIfInvalid is false, a code-80 answer matches no
                        // case and reaches the caller after HandleGenericResponse, with no
                        // re-authentication.
                        case INVALID_TOKEN_CODE when forceRefreshTokenIfInvalid:
                            // The token callback is passed on, so the replay can invoke it again
                            // if the server still answers 80.
                            httpResponse = await HandleInvalidTokenResponseAsync<ResponseType>(request.Method, url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, cancellationToken);
                            break;

                        case DESYNC_ACCOUNT_CODE:
                            return await HandleDesyncAccountResponseAsync<ResponseType>(url);

                        case REPLACE_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(url, TextResources.Compte_Carte_Remplacer);

                        case DEACTIVATED_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(url, TextResources.Compte_Carte_Dissocier);
                    }
                }
            }
            catch (NoConnectionException)
            {
                // As in the typed Get, the offline warning was already posted, so
                // HandleGenericResponse is skipped.
                Logger.WriteLog("No connection error");
                if (throwsOnServerException)
                {
                    throw;
                }

                return new ResponseType();
            }
            catch (AuthenticationException e)
            {
                Logger.WriteLog($"Error {url} :");
                Logger.WriteLog(e.ToString());
                Logger.WriteLog("********");
                httpResponse = new ResponseType();
            }
            catch (Exception e)
            {
                Logger.WriteLog($"Error {url} :");
                // A caller-side cancellation is returned quietly as an empty response; any other
                // exception is logged and flagged for HandleGenericResponse.
                if (cancellationToken != null && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog("operation canceled");
                    return new ResponseType();
                }
                else
                {
                    Logger.WriteLog(e.ToString());
                    Logger.WriteLog("********");
                    httpResponse = new ResponseType();
                    hasExceptionOccured = true;
                }
            }

            // Uses the POST error text and the payload string, and passes silentMaintenanceMode on
            // so callers can mute the maintenance message.
            HandleGenericResponse(httpResponse, url, hasExceptionOccured, silentErrorMode, throwsOnServerException, TextResources.Technical_Server_Error_Post, payloadString, silentMaintenanceMode);

            return httpResponse;
        }

        /// <summary>
        /// Returns false when BrareRioService handled a captcha for this response, which tells the
        /// caller to replay the request. The check runs on a thread-pool task that the caller
        /// awaits. If VerifyResponse is true, the flag is set before the body is read and
        /// HandleResponse is awaited. So even when HandleResponse throws, the exception is only
        /// logged and the method still returns false.
        /// </summary>
        private async Task<bool> BrareRioVerifyResponseAsync(HttpResponseMessage response)
        {
            BrareRioService brareRioService = DependencyService.Get<BrareRioService>();

            await Task.Run(async () =>
            {
                try
                {
                    if (brareRioService.VerifyResponse(_headerMiddleware.HeadersToDictionary(response.Headers), (int)response.StatusCode, response.RequestMessage.RequestUri.ToString()))
                    {
                        // IsCaptchaDisplayed is state on the BrareRioService instance from
                        // DependencyService, not on this call.
                        brareRioService.IsCaptchaDisplayed = true;

                        Logger.WriteLog("BrareRio - Display captcha: " + brareRioService.IsCaptchaDisplayed.ToString());

                        // The body is read only on this path; when false is returned the caller
                        // replays without reading it again.
                        var content = await response.Content.ReadAsStringAsync();

                        await brareRioService.HandleResponse(_headerMiddleware.HeadersToDictionary(response.Headers), (int)response.StatusCode, content, response.RequestMessage.RequestUri.ToString());

                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLog($"BrareRio - InterceptResponse failed: {e}");
                }
            });

            if (brareRioService.IsCaptchaDisplayed)
            {
                // The flag is reset before returning so the replayed request starts with it
                // cleared.
                brareRioService.IsCaptchaDisplayed = false;
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// POST that returns raw body bytes: null on a non-2xx status, cancellation during the
        /// gate, or any exception. It has the same authentication gate as Post, but no BrareRio
        /// check of the answer, no Code handling and no UI message. Failures are only logged and
        /// reported to TrackErrorService.
        /// </summary>
        public async Task<byte[]> PostBytes(ServiceDescriptor serviceDescriptor, object payload, Action<object, string> actionOnNewTokenGeneration = null, bool throwsOnServerException = false, bool silentErrorMode = false, CancellationToken? cancellationToken = null)
        {
            byte[] content = null;
            string payloadString = string.Empty;
            string url = string.Empty;

            try
            {
                url = await serviceDescriptor.GetRequestUrl();

                // The generic parameters are added before the connectivity check, so even the
                // offline log line shows the augmented URL.
                url = AddGenericParametersToQueryString(url);
                CheckConnectivity(url, silentErrorMode);

                if (!(payload is AuthenticationEncryptedPayload) && AppContext.AuthenticationSemaphore.CurrentCount == 0)
                {
                    Logger.WriteLog("<!> ** WAITING AuthenticationSemaphore " + " url: " + url + " ** ");
                    await AppContext.AuthenticationSemaphore.WaitAsync();
                    AppContext.AuthenticationSemaphore.Release();
                    if (cancellationToken != null && cancellationToken.Value.IsCancellationRequested)
                    {
                        Logger.WriteLog("<!> ** OPERATION CANCELED url: " + url + " ** ");
                        return null;
                    }

                    if (AuthenticationService.IsLastAuthenticationSuccess != null && !AuthenticationService.IsLastAuthenticationSuccess.Value)
                    {
                        Logger.WriteLog("<!> ** OPERATION STOPPED (Authentication Failed) url: " + url + " ** ");
                        // Caught by the general catch below, so a failed authentication also ends
                        // in a null result with an error report.
                        throw new AuthenticationException();
                    }
                    Logger.WriteLog("<!> ** RESUME with new Token url: " + url + " ** ");
                }

                // A null payload serializes to the JSON text "null", which is then sent as the
                // body.
                payloadString = JsonConvert.SerializeObject(payload, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(payloadString, Encoding.UTF8, "application/json")
                };

                _headerMiddleware.SetGalmetroHttpHeaders(request);
                _headerMiddleware.SetBrareRioHeaders(request);

                Logger.WriteLog($"CALL {request.Method} {url}");
                _headerMiddleware.LogHeaders(request.Headers, request.Content?.Headers);

                HttpResponseMessage response;

                if (cancellationToken != null)
                {
                    response = await HttpClient.SendAsync(request, cancellationToken.Value);
                }
                else
                {
                    response = await HttpClient.SendAsync(request);
                }

                HttpResponse httpResponse;

                using (response)
                {
                    // Logs the request line and headers after the answer arrives; the payload
                    // string goes to the error report only.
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

                        // The payload string is included so the report shows what was sent.
                        TrackErrorService.SendHttpError(url, null, payloadString, response.ToString(), "HttpCode Not Success : " + response.ReasonPhrase);

                        httpResponse.Message = response.ReasonPhrase;
                    }
                }
                content = httpResponse.IsSuccessfull ? httpResponse.Content : null;
            }
            catch (Exception e)
            {
                Logger.WriteLog($"Error {url} :");
                Logger.WriteLog(e);

                TrackErrorService.SendHttpError(url, e, payloadString, null, null);
            }

            return content;
        }

        /// <summary>
        /// POST to an outside endpoint with a caller-made JSON string. It adds the generic query
        /// parameters but no middleware headers and no cancellation support. It streams the body
        /// straight into T, and any non-2xx status or parse error goes to HandleGenericException.
        /// The result is default(T) on failure unless that helper throws.
        /// </summary>
        public async Task<T> PostExternalApi<T>(string url, string payloadString, bool throwsOnServerException = false, bool silentErrorMode = false)
        {
            T httpResponse = default(T);
            string textResponse = string.Empty;
            try
            {
                url = AddGenericParametersToQueryString(url);
                CheckConnectivity(url, silentErrorMode);

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(payloadString, Encoding.UTF8, "application/json")
                };
                Logger.WriteLog($"CALL {request.Method} {url}:{System.Environment.NewLine}{payloadString}");

                using (HttpResponseMessage response = await HttpClient.SendAsync(request))
                {
                    // Throws HttpRequestException on a non-2xx status, which the general catch
                    // hands to HandleGenericException.
                    response.EnsureSuccessStatusCode();
                    var serializer = new JsonSerializer();
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var sr = new StreamReader(stream))
                    using (var reader = new JsonTextReader(sr))
                    {
                        textResponse = reader.ToString();
                        httpResponse = serializer.Deserialize<T>(reader);
                    }
                }
                // The parsed result is re-serialized for the log, since the stream was consumed
                // during parsing.
                Logger.WriteLog(JsonConvert.SerializeObject(httpResponse));

                return httpResponse;
            }
            catch (NoConnectionException)
            {
                // As elsewhere, the offline warning was already shown by CheckConnectivity, so
                // only the rethrow choice remains.
                if (throwsOnServerException)
                {
                    throw;
                }

                return default(T);
            }
            catch (Exception e)
            {
                HandleGenericException(url, throwsOnServerException, silentErrorMode, httpResponse, textResponse, e);
            }

            return default(T);
        }

        /// <summary>
        /// GET to an outside endpoint. The URL is used as given, with no generic query parameters
        /// and no headers. It returns default(T) on failure, unless HandleGenericException throws,
        /// and also when forgetResponse is true: the status is still checked, but the body is never
        /// read.
        /// </summary>
        public async Task<T> GetExternalApi<T>(string url, CancellationToken? cancellationToken = null, bool throwsOnServerException = false, bool silentErrorMode = false, bool forgetResponse = false)
        {
            T httpResponse = default(T);
            string textResponse = string.Empty;
            try
            {
                CheckConnectivity(url, silentErrorMode);

                Logger.WriteLog("CALL GET " + url);

                HttpResponseMessage response;

                if (cancellationToken != null)
                {
                    response = await HttpClient.GetAsync(url, cancellationToken.Value);
                }
                else
                {
                    response = await HttpClient.GetAsync(url);
                }

                using (response)
                {
                    response.EnsureSuccessStatusCode();

                    if (!forgetResponse)
                    {
                        textResponse = await response.Content.ReadAsStringAsync();
                        // For example, "&quot;" becomes a double quote through HtmlDecode and is
                        // then escaped to a backslash-quote by JavaScriptStringEncode; a token
                        // HtmlDecode does not know, such as "&foo;", comes back unchanged.
                        textResponse = Regex.Replace(textResponse, "&#?\\w+;", entity => HttpUtility.JavaScriptStringEncode(WebUtility.HtmlDecode(entity.Value)));

                        Logger.WriteLog($"RESPONSE {url}:{System.Environment.NewLine}{textResponse}");

                        httpResponse = JsonConvert.DeserializeObject<T>(textResponse);
                    }
                }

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
            catch (Exception e)
            {
                HandleGenericException(url, throwsOnServerException, silentErrorMode, httpResponse, textResponse, e);
            }

            return default(T);
        }

        /// <summary>
        /// Sends files as multipart form data, one part per file, named by its identifier. The
        /// token and check headers go on the multipart content itself. The account codes are
        /// handled as for Post; an expired token rebuilds the whole upload after re-authentication.
        /// </summary>
        public async Task<ResponseType> UploadFile<ResponseType>(
                ServiceDescriptor serviceDescriptor,
                List<FileToUpload> files,
                bool throwsOnServerException = false,
                bool silentErrorMode = false,
                CancellationToken? cancellationToken = default)
                where ResponseType : GenericResponse
        {
            // ResponseType has no new() constraint here, so failures return null rather than an
            // empty instance as in Get and Post.
            ResponseType httpResponse = null;
            bool hasExceptionOccured = false;
            string responseString = string.Empty;
            // Resolved outside the try, so an exception from GetRequestUrl reaches the caller
            // instead of the error handling below.
            string url = await serviceDescriptor.GetRequestUrl();

            try
            {
                url = AddGenericParametersToQueryString(url);

                CheckConnectivity(url, silentErrorMode);

                MultipartFormDataContent multiPartContent = new MultipartFormDataContent();
                // The token is read when the content is built, so the upload replayed after
                // re-authentication carries the new token.
                multiPartContent.Headers.Add("No-Jeton", AppContext.Context.Token);

                var currentDate = DateTime.Now;
                var dateRequete = currentDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                // The hash and Date-Requete describe the same instant: the card number followed
                // by 17 digits, down to the millisecond.
                var hash = CryptoHelper.SHA512(AppContext.Context.FidelityCardNumber + currentDate.ToString("yyyyMMddHHmmssfff"));

                // Both headers are added to the multipart content's headers, not to the request
                // headers, so they appear alongside the multipart Content-Type.
                multiPartContent.Headers.Add("Date-Requete", dateRequete);
                multiPartContent.Headers.Add("No-Verification", hash);

                // An empty list sends a multipart body with no parts; each file becomes one part
                // with its own Content-Type from MimeType.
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

                // Sent straight through HttpClient.PostAsync, with no HeaderMiddleware headers and
                // no BrareRio check of the answer.
                using (var response = await (cancellationToken.HasValue
                                       ? HttpClient.PostAsync(url, multiPartContent, cancellationToken.Value)
                                       : HttpClient.PostAsync(url, multiPartContent)))
                {
                    // A non-2xx status throws here and ends in the general catch, which reports it
                    // and flags the failure.
                    response.EnsureSuccessStatusCode();
                    responseString = await response.Content.ReadAsStringAsync();
                    // A null parse is left as null, which HandleGenericResponse then treats as a
                    // technical error.
                    httpResponse = JsonConvert.DeserializeObject<ResponseType>(responseString);
                    if (httpResponse != null)
                    {
                        httpResponse.IsSuccessful = response.IsSuccessStatusCode;
                    }
                }

                // The account codes are handled as in Post. Code 80 waits for or runs
                // authentication and then uploads the same files again; it returns null if the
                // wait was canceled.
                if (httpResponse != null && httpResponse.Code != null)
                {
                    switch (httpResponse.Code.Value)
                    {
                        case DESYNC_ACCOUNT_CODE:
                            return await HandleDesyncAccountResponseAsync<ResponseType>(url);

                        case REPLACE_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(url, TextResources.Compte_Carte_Remplacer);

                        case DEACTIVATED_ACCOUNT_CODE:
                            return await HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(url, TextResources.Compte_Carte_Dissocier);

                        case INVALID_TOKEN_CODE:
                            if (!await HandleAuthentificationSemaphoreAsync(url, cancellationToken))
                            {
                                return null;
                            }
                            // The replay is called without the cancellation token, and it runs its
                            // own HandleGenericResponse before this call runs it again on the
                            // returned result.
                            httpResponse = await UploadFile<ResponseType>(serviceDescriptor, files, throwsOnServerException, silentErrorMode);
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

                // Returns null with no technical-error report; the offline warning came from
                // CheckConnectivity.
                return default(ResponseType);
            }
            catch (AuthenticationException ex)
            {
                // The response becomes null, so HandleGenericResponse reports a technical error,
                // and it also throws when throwsOnServerException is set.
                Logger.WriteLog(ex.ToString());
                httpResponse = null;
            }
            catch (Exception ex)
            {
                // A caller-side cancellation returns null quietly; any other exception is reported
                // with whatever body text was read and flagged.
                if (cancellationToken.HasValue && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog("operation canceled");
                    return default(ResponseType);
                }
                TrackErrorService.SendHttpError(url, ex, null, responseString, null);
                Logger.WriteLog(ex.ToString());
                httpResponse = null;
                hasExceptionOccured = true;
            }

            HandleGenericResponse(httpResponse, url, hasExceptionOccured, silentErrorMode, throwsOnServerException, TextResources.Technical_Server_Error_Post, null, false);

            return httpResponse;
        }

        /// <summary>
        /// Applies three independent checks in order. The first uses the response's
        /// HasTechnicalServerError and the generic text. The second uses
        /// HasOtherTechnicalServerError and prefers the server's ErrorMsg. The third checks
        /// maintenance. A null response or a flagged exception matches both error blocks, so when
        /// nothing throws, the error is reported twice and two status messages are posted. The
        /// first block throws first when throwsOnServerException is set.
        /// </summary>
        private void HandleGenericResponse<ResponseType>(ResponseType httpResponse, string url, bool hasExceptionOccured, bool silentErrorMode, bool throwsOnServerException, string uiMessageError, string payloadString, bool silentMaintenanceMode) where ResponseType : GenericResponse
        {
            if (httpResponse == null || httpResponse.HasTechnicalServerError() || hasExceptionOccured)
            {
                TrackErrorService.SendHttpError(url, null, payloadString, httpResponse?.ErrorMsg, "BILL : Technical Error");
                if (!silentErrorMode)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(uiMessageError, DisplayStatusMessage.Severity.Error));
                }
                if (throwsOnServerException)
                {
                    // The code is taken from the response when there is one; a null response or a
                    // null Code becomes -1 in the thrown ServerException.
                    var errorCode = ((GenericResponse)httpResponse)?.Code;

                    throw new ServerException(errorCode ?? -1, uiMessageError, httpResponse);
                }
            }

            if (httpResponse == null || httpResponse.HasOtherTechnicalServerError() || hasExceptionOccured)
            {
                TrackErrorService.SendHttpError(url, null, payloadString, httpResponse?.ErrorMsg, "BILL : Technical Error");
                if (!silentErrorMode)
                {
                    // The server's own ErrorMsg is shown when present, falling back to the
                    // caller's text; for example, a null response shows uiMessageError.
                    Messenger.Default.Send(new DisplayStatusMessage(httpResponse?.ErrorMsg ?? uiMessageError, DisplayStatusMessage.Severity.Error));
                }
                if (throwsOnServerException)
                {
                    var errorCode = httpResponse?.Code ?? -1;

                    throw new ServerException(errorCode, httpResponse?.ErrorMsg ?? uiMessageError, httpResponse);
                }
            }

            // The maintenance banner ignores silentErrorMode and is muted only by
            // silentMaintenanceMode; it needs a non-null response.
            if (!silentMaintenanceMode && httpResponse != null && httpResponse.IsInMaintenance())
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_ErreurServerIndisponible_Message, DisplayStatusMessage.Severity.Error));
            }
        }

        /// <summary>
        /// Makes sure a fresh authentication has finished, passes the new token to the caller's
        /// callback and replays the original call by method. It returns null if the wait was
        /// canceled. A failed authentication surfaces as AuthenticationException from the helper.
        /// </summary>
        private async Task<ResponseType> HandleInvalidTokenResponseAsync<ResponseType>(HttpMethod httpMethod, string url, object payload, Action<string> actionOnNewTokenGeneration, bool throwsOnServerException, bool silentErrorMode, CancellationToken? cancellationToken) where ResponseType : GenericResponse, new()
        {
            if (!await HandleAuthentificationSemaphoreAsync(url, cancellationToken))
            {
                return default(ResponseType);
            }

            // The callback receives the token now stored in AppContext, read after authentication
            // completed.
            actionOnNewTokenGeneration?.Invoke(AppContext.Context.Token);

            if (httpMethod == HttpMethod.Get)
            {
                // The Get replay receives the URL and payload it was given, so query parameters
                // are rebuilt from scratch.
                return await Get<ResponseType>(url, throwsOnServerException, silentErrorMode, cancellationToken, payload);
            }
            else
            {
                // The Post replay is sent with no cancellation token and takes default values for
                // the maintenance and token-refresh options.
                return await Post<ResponseType>(url, payload, actionOnNewTokenGeneration, throwsOnServerException, silentErrorMode, null);
            }
        }

        /// <summary>
        /// Returns true once a usable authentication is in place. When the semaphore is taken, it
        /// waits behind it and releases at once, and cancellation then returns false. Otherwise it
        /// runs AuthenticateAsync itself. In both cases an explicit failed outcome throws
        /// AuthenticationException, while a null outcome counts as success.
        /// </summary>
        private async Task<bool> HandleAuthentificationSemaphoreAsync(string url, CancellationToken? cancellationToken)
        {
            Logger.WriteLog("********");
            Logger.WriteLog("** <!> EXPIRED TOKEN <!> ** url: " + url);
            Logger.WriteLog("********");

            if (AppContext.AuthenticationSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** WAITING in invalid token AuthenticationSemaphore url: " + url + " ** ");
                await AppContext.AuthenticationSemaphore.WaitAsync();
                AppContext.AuthenticationSemaphore.Release();

                if (cancellationToken != null && cancellationToken.Value.IsCancellationRequested)
                {
                    Logger.WriteLog("<!> ** OPERATION CANCELED url: " + url + " ** ");
                    return false;
                }
            }
            else
            {
                Logger.WriteLog("Invalid Token, authenticate and replay : " + url);
                // Authentication is run for the store id held in AppContext.
                await AuthenticationService.AuthenticateAsync(AppContext.Context.IdMagasin);
            }

            if (AuthenticationService.IsLastAuthenticationSuccess != null && !AuthenticationService.IsLastAuthenticationSuccess.Value)
            {
                Logger.WriteLog("<!> ** OPERATION STOPPED (Authentication Failed) url: " + url + " ** ");
                throw new AuthenticationException();
            }
            Logger.WriteLog("<!> ** RESUME after Authentication url: " + url + " ** ");

            return true;
        }

        /// <summary>
        /// Runs the code-60 flow at most once while DesyncSemaphore is held. It logs the card out
        /// on the server without waiting, clears local services and asks the owner to show a
        /// refreshed login. It always returns default, so the caller gets null.
        /// </summary>
        private async Task<ResponseType> HandleDesyncAccountResponseAsync<ResponseType>(string url) where ResponseType : GenericResponse
        {
            Logger.WriteLog("********");
            Logger.WriteLog("** <!> DETECTED Desync Account ! <!> ** url: " + url);
            Logger.WriteLog("********");

            // A count of zero means another call is already running this flow, so this response is
            // dropped without UI.
            if (AppContext.DesyncSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** Stop in Desync Account ! url: " + url + " ** ");
                return default(ResponseType);
            }

            // The semaphore is taken and not released in this method, so later code-60 answers
            // stop at the check above until it is released.
            await AppContext.DesyncSemaphore.WaitAsync();

            Logger.WriteLog("<!> ** Desync Account !, Show UI : " + url + " ** ");

            // The card's number and first name are read before the logout clears them.
            var cardNumber = AppContext.Context.FidelityCardNumber;
            var firstName = AppContext.Context.CurrentAccount?.Infos?.FirstName;

            // A new Post on the HttpService from DependencyService is started and not awaited, so
            // it may still be in flight while the local logout below runs.
            DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_DECONNECTER_CARTE_FID).FireAndForget();

            await AppContext.Context.ClearServicesOnLogoutAsync();

            // Receives the values captured above, which the logout would otherwise have cleared.
            OnRefreshLoginRequested.Invoke(cardNumber, firstName);

            return default(ResponseType);
        }

        /// <summary>
        /// Runs the code-61/63 flow at most once while ReplaceFidSemaphore is held, which is not
        /// released here. It shows an information alert with the given text, and the logout
        /// callback runs from the alert's action. It always returns default, so the caller gets
        /// null.
        /// </summary>
        private async Task<ResponseType> HandleReplaceOrDeactivatedAccountResponseAsync<ResponseType>(string url, string description) where ResponseType : GenericResponse
        {
            Logger.WriteLog("********");
            Logger.WriteLog("** <!> DETECTED Replace Account ! <!> ** url: " + url);
            Logger.WriteLog("********");

            // A count of zero means the alert is already being handled, so this response is
            // dropped.
            if (AppContext.ReplaceFidSemaphore.CurrentCount == 0)
            {
                Logger.WriteLog("<!> ** Stop in Replace Account ! url: " + url + " ** ");
                return default(ResponseType);
            }

            await AppContext.ReplaceFidSemaphore.WaitAsync();

            Logger.WriteLog("<!> ** Fidelity card was replace !, Show system alert to infom : " + url + " ** ");

            var cardNumber = AppContext.Context.FidelityCardNumber;
            var firstName = AppContext.Context.CurrentAccount?.Infos.FirstName;

            MessageHelper.DisplayInformation(string.Empty, description, async () => { await OnLogoutRequestedAsync.Invoke(); });

            return default(ResponseType);
        }

        /// <summary>
        /// Shared failure path of the external API calls: it logs the exception, reports it with
        /// the body text read so far and shows the generic server-error banner unless silent. When
        /// asked, it throws ServerException with code -1, carrying the response only when T is a
        /// GenericResponse, and null otherwise.
        /// </summary>
        private void HandleGenericException<T>(string url, bool throwsOnServerException, bool silentErrorMode, T httpResponse, string textResponse, Exception exception)
        {
            Logger.WriteLog(exception);

            string serverErrorMessage = TextResources.Commun_Bandeau_ErreurServeur;

            TrackErrorService.SendHttpError(url, exception, string.Empty, textResponse, null);

            if (!silentErrorMode)
            {
                Messenger.Default.Send(new DisplayStatusMessage(serverErrorMessage, DisplayStatusMessage.Severity.Error));
            }

            if (throwsOnServerException)
            {
                throw new ServerException(-1, serverErrorMessage, httpResponse as GenericResponse);
            }
        }

        /// <summary>
        /// Only NetworkAccess.Internet passes. None, Unknown, Local and ConstrainedInternet all
        /// post a warning, unless silent, and then throw NoConnectionException with the same
        /// message, which the callers' first catch handles.
        /// </summary>
        private void CheckConnectivity(string url, bool silentErrorMode = false)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.Unknown || Connectivity.NetworkAccess == NetworkAccess.Local || Connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet)
            {
                Logger.WriteLog("*******");
                Logger.WriteLog("***** <!> Get with no connection : " + url);
                Logger.WriteLog("*******");

                string errorMessage = TextResources.Commun_Bandeau_PasInternet;

                if (!silentErrorMode)
                {
                    Messenger.Default.Send(new DisplayStatusMessage(errorMessage, DisplayStatusMessage.Severity.Warning));
                }

                throw new NoConnectionException(errorMessage);
            }
        }
    }
}
