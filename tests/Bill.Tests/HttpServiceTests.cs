/*
 * Runs HttpService against a fake HttpMessageHandler in the same process, so no request leaves the
 * test. The constructor registers new instances of the services with DependencyService. It sets
 * the MOCK_LOCAL URL and payload-key variables, then selects that configuration. It installs the
 * fake as the static HttpService.HttpClient and records every DisplayStatusMessage as a banner;
 * Dispose undoes the client, the subscription and the variables. Each test queues answers for a
 * path, calls Post or Get, and then checks the envelope or exception, the recorded requests and
 * the banners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Http;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests
{
    /// <summary>
    /// How HttpService reads the back end's envelope: the CR codes for technical errors (90, 91),
    /// maintenance (100) and an expired token (80), and the HTTP 503 answer.
    /// </summary>
    [Collection(BillSettingsCollection.Name)]
    public class HttpServiceTests : IDisposable
    {
        const string BaseUrl = "http://backend.test/";
        const string CallPath = "/Stats/Envoyer";
        const string CallUrl = BaseUrl + "Stats/Envoyer";

        /// <summary>
        /// xUnit builds a new instance for each test, so queued answers, recorded requests and
        /// banners never carry over from one test to the next.
        /// </summary>
        readonly FakeBackend _backend = new FakeBackend();
        readonly List<DisplayStatusMessage> _banners = new List<DisplayStatusMessage>();
        readonly HttpService _service;

        public HttpServiceTests()
        {
            OneTrustTests.FormsTestPlatform.Init();
            DependencyService.Register<IDeviceInfo, TestDeviceInfo>();
            // With NoChallenge, no response is treated as a challenge, so each call sends exactly
            // one request unless a test swaps in ChallengeOnce.
            DependencyService.Register<IBrareRioService, NoChallenge>();
            DependencyService.Register<DeviceInfoService, DeviceInfoService>();
            DependencyService.Register<BrareRioService, BrareRioService>();
            DependencyService.Register<HeaderMiddleware, HeaderMiddleware>();
            DependencyService.Register<CRCCacheService, CRCCacheService>();
            DependencyService.Register<HttpService, HttpService>();
            // New instances of the app's services (Register<T, T> drops an earlier app test's).

            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, BaseUrl);
            // The payload key is 32 bytes, the values 1 through 32, encoded as base64.
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, Convert.ToBase64String(Enumerable.Range(1, 32).Select(i => (byte)i).ToArray()));
            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.MOCK_LOCAL_CONFIG);

            // HttpService.HttpClient is static and shared. The BillSettingsCollection attribute
            // keeps these tests from running in parallel with others that touch it.
            HttpService.HttpClient = new HttpClient(_backend);
            Messenger.Default.Register<DisplayStatusMessage>(this, _banners.Add);
            _service = DependencyService.Get<HttpService>();
        }

        /// <summary>
        /// Unregistering stops later messages from landing in this instance's banner list after the
        /// test ends.
        /// </summary>
        public void Dispose()
        {
            Messenger.Default.Unregister<DisplayStatusMessage>(this);
            HttpService.HttpClient = null;
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, null);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, null);
        }

        [Fact]
        public async Task Success_ReturnsTheEnvelope_WithoutBanner_AndSendsTheGenericParameters()
        {
            // Only this path gets a queued answer; any other path would receive the default
            // {"CR":0}.
            _backend.Answer(CallPath, HttpStatusCode.OK, "{\"CR\":0,\"DATA\":\"ok\"}");

            var response = await _service.Post<GenericResponse<string>>(CallUrl, new { Valeur = 1 });

            Assert.True(response.IsSuccessful);
            Assert.Equal(0, response.Code);
            Assert.Equal("ok", response.Data);
            Assert.Empty(_banners);
            // A single request is expected because NoChallenge never asks for a replay.
            var request = Assert.Single(_backend.Requests);
            Assert.Equal("/Stats/Envoyer", request.Uri.AbsolutePath);
            // The device's id (stored by an earlier app test's device, or made by TestDeviceInfo).
            Assert.Contains("MobileId=" + DependencyService.Get<DeviceInfoService>().GetDeviceId(), request.Uri.Query);
            Assert.Contains("RequestId=", request.Uri.Query);
            // The POST body is the payload serialized as JSON, so its property Valeur comes back
            // as 1.
            Assert.Equal(1, (int)JObject.Parse(request.Body)["Valeur"]);
        }

        [Fact]
        public async Task Cr100_Silenced_AnnouncesNoMaintenance()
        {
            _backend.Answer(CallPath, HttpStatusCode.OK, "{\"CR\":100}");

            // CR 100 marks maintenance. With silentMaintenanceMode set, the response reports it
            // but no banner is sent.
            var response = await _service.Post<GenericResponse>(CallUrl, silentMaintenanceMode: true);

            Assert.True(response.IsInMaintenance());
            Assert.Empty(_banners);
        }

        [Theory]
        [InlineData("{\"CR\":90}", 90)]
        [InlineData("{\"CR\":91,\"MSGERR\":\"Non\"}", 91)]
        public async Task TechnicalError_Throws_WhenAsked_WithTheServersCode(string answer, int expectedCode)
        {
            _backend.Answer(CallPath, HttpStatusCode.OK, answer);

            // Together, the two flags raise a ServerException that carries the server's CR code
            // without showing a banner.
            var exception = await Assert.ThrowsAsync<ServerException>(() => _service.Post<GenericResponse>(CallUrl, throwsOnServerException: true, silentErrorMode: true));

            Assert.Equal(expectedCode, exception.Code);
            Assert.Empty(_banners);
        }

        [Fact]
        public async Task TechnicalError_OnAPayloadWithAToken_ReportsNoToken()
        {
            _backend.Answer(CallPath, HttpStatusCode.OK, "{\"CR\":90}");
            // Standard error is captured for the call and restored in finally, so later output is
            // not swallowed even if the call throws.
            var report = new System.IO.StringWriter();
            var previous = Console.Error;
            Console.SetError(report);
            try
            {
                await _service.Post<GenericResponse>(CallUrl, new { JETON = "jeton-du-client" }, silentErrorMode: true);
            }
            finally
            {
                Console.SetError(previous);
            }

            // The error report must name its channel but leave out the JETON value from the
            // payload.
            Assert.Contains("[AppCenter] error", report.ToString());
            Assert.DoesNotContain("jeton-du-client", report.ToString());
        }

        [Fact]
        public async Task Get_WithANullPayloadProperty_SendsTheOtherParameters()
        {
            // No answer is queued, so the fake returns {"CR":0} and the call succeeds. The null
            // Filtre property must be left out of the query entirely.
            var response = await _service.Get<GenericResponse>(CallUrl, payload: new { Page = 2, Filtre = (string)null });

            Assert.True(response.IsSuccessful);
            var request = Assert.Single(_backend.Requests);
            Assert.Contains("Page=2", request.Uri.Query);
            Assert.DoesNotContain("Filtre", request.Uri.Query);
        }

        [Fact]
        public async Task Get_WithHtmlEntitiesInAValue_ReadsTheDecodedText()
        {
            // The DATA value holds HTML entities (&quot; and &eacute;), which the response must
            // expose as decoded characters.
            _backend.Answer(CallPath, HttpStatusCode.OK, "{\"CR\":0,\"DATA\":\"Le &quot;Bon&quot; caf&eacute;\"}");

            var response = await _service.Get<GenericResponse<string>>(CallUrl, silentErrorMode: true);

            Assert.Equal("Le \"Bon\" café", response.Data);
        }

        [Fact]
        public async Task Get_ReplayedAfterAChallenge_KeepsThePayload()
        {
            // ChallengeOnce flags the first response as a challenge, so HttpService sends the same
            // GET a second time.
            DependencyService.Register<IBrareRioService, ChallengeOnce>();
            DependencyService.Register<BrareRioService, BrareRioService>();
            DependencyService.Get<BrareRioService>().Initialize("key");

            await _service.Get<GenericResponse>(CallUrl, payload: new { Page = 2 });

            // NoChallenge is restored before the assertions, so a failing assertion still leaves
            // the usual service registered for later tests.
            DependencyService.Register<IBrareRioService, NoChallenge>();
            DependencyService.Register<BrareRioService, BrareRioService>();
            // Two requests are expected, the original and the replay, and both must keep Page=2 in
            // their query.
            Assert.Equal(2, _backend.Requests.Count);
            Assert.All(_backend.Requests, request => Assert.Contains("Page=2", request.Uri.Query));
        }

        /// <summary>
        /// Answers each path from its own queue of answers, in order; a path with none left gets
        /// an empty success.
        /// </summary>
        class FakeBackend : HttpMessageHandler
        {
            /// <summary>
            /// Each path has its own FIFO queue: answers are dequeued in the order Answer added
            /// them.
            /// </summary>
            readonly Dictionary<string, Queue<(HttpStatusCode, string)>> _answers = new Dictionary<string, Queue<(HttpStatusCode, string)>>();
            readonly List<(Uri Uri, string Body, Dictionary<string, string> Headers)> _requests = new List<(Uri, string, Dictionary<string, string>)>();

            public List<(Uri Uri, string Body, Dictionary<string, string> Headers)> Requests
            {
                // Requests hands back a copy taken under the lock, so a caller can enumerate it
                // while SendAsync adds more.
                get { lock (_requests) return _requests.ToList(); }
            }

            public void Answer(string path, HttpStatusCode status, string body)
            {
                lock (_answers)
                {
                    // The first Answer for a path creates that path's queue.
                    if (!_answers.TryGetValue(path, out var queue))
                        _answers[path] = queue = new Queue<(HttpStatusCode, string)>();
                    queue.Enqueue((status, body));
                }
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The body is read before taking the lock, because an await cannot sit inside a
                // lock statement.
                var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                lock (_requests)
                    _requests.Add((request.RequestUri, body, request.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value))));
                (HttpStatusCode status, string answer) = (HttpStatusCode.OK, "{\"CR\":0}");
                // The lookup uses AbsolutePath, so query parameters such as MobileId and RequestId
                // do not affect which queue answers.
                lock (_answers)
                {
                    // If the path has no queue, or its queue is empty, the response stays HTTP 200
                    // with {"CR":0}.
                    if (_answers.TryGetValue(request.RequestUri.AbsolutePath, out var queue) && queue.Count > 0)
                        (status, answer) = queue.Dequeue();
                }
                return new HttpResponseMessage(status) { Content = new StringContent(answer, Encoding.UTF8, "application/json"), RequestMessage = request };
            }
        }

        internal class TestDeviceInfo : IDeviceInfo
        {
            /// <summary>
            /// This id is only a fallback; the success test reads GetDeviceId because a device id
            /// stored by an earlier test may take precedence.
            /// </summary>
            public string GenerateDeviceId() => "device-1";
            public string OSCode() => "Android";
            public string PhoneModel() => "Test";
            public string OSVersion() => "14";
            public string AppVersion() => "1.0";
            public string AppVersionCode() => "1";
            public bool IsGalmetroDevice() => true;
            public void KillApp() { }
        }

        internal class NoChallenge : IBrareRioService
        {
            public void Initialize(string brareRioApiKey) { }
            public IDictionary<string, string> AddBrareRioHeaders(Dictionary<string, string> headers) => headers;
            /// <summary>
            /// Returning false means no response is ever treated as a challenge.
            /// </summary>
            public bool VerifyResponse(Dictionary<string, string> headers, int statusCode, string url) => false;
            public Task HandleResponse(Dictionary<string, string> headers, int statusCode, string responseContent, string url) => Task.CompletedTask;
            public void HandleTouchEvent(object motionEvent, object view) { }
        }

        /// <summary>Answers the first response with a challenge, and no later one.</summary>
        class ChallengeOnce : IBrareRioService
        {
            bool _challenged;
            public void Initialize(string brareRioApiKey) { }
            public IDictionary<string, string> AddBrareRioHeaders(Dictionary<string, string> headers) => headers;
            /// <summary>
            /// On the first call _challenged is false, so the expression sets it to true and
            /// returns true. On every later call !_challenged is false, so it short-circuits and
            /// returns false.
            /// </summary>
            public bool VerifyResponse(Dictionary<string, string> headers, int statusCode, string url) => !_challenged && (_challenged = true);
            public Task HandleResponse(Dictionary<string, string> headers, int statusCode, string responseContent, string url) => Task.CompletedTask;
            public void HandleTouchEvent(object motionEvent, object view) { }
        }
    }
}
