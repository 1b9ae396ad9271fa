using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Http;
using Bill.Tests.Harness;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Notify
{
    /// <summary>
    /// What HttpService does with each answer the stand-in server is told to give through
    /// its /admin/mode (CR 80, 60, 61, 63, 90, 91, 100, HTTP 503), and with no connection.
    /// </summary>
    /// It sets the process's environment (MOCK_LOCAL, the network access), so it runs alone, with the app's tests.
    [Collection(AppCollection.Name)]
    public class ServerAnswersTests : IDisposable
    {
        /// <summary>
        /// The path the forced answers apply to. SendStats' ADD_STATS call must reach this path for
        /// a forced code to take effect.
        /// </summary>
        const string StatsPath = "Stats/Envoyer";

        readonly StandInServer _server = StandInServer.Start();
        /// <summary>
        /// Every banner posted while the test runs, in order. Several tests require it to hold
        /// exactly one banner or none.
        /// </summary>
        readonly List<DisplayStatusMessage> _banners = new List<DisplayStatusMessage>();
        readonly HttpService _service;

        public ServerAnswersTests()
        {
            // Forms is initialised with the test platform before anything is registered or
            // resolved.
            OneTrustTests.FormsTestPlatform.Init();
            // The device info and the challenge service are replaced by test doubles. The services
            // below are registered as their own concrete types.
            DependencyService.Register<IDeviceInfo, HttpServiceTests.TestDeviceInfo>();
            DependencyService.Register<IBrareRioService, HttpServiceTests.NoChallenge>();
            DependencyService.Register<DeviceInfoService, DeviceInfoService>();
            DependencyService.Register<BrareRioService, BrareRioService>();
            DependencyService.Register<HeaderMiddleware, HeaderMiddleware>();
            DependencyService.Register<CRCCacheService, CRCCacheService>();
            DependencyService.Register<HttpService, HttpService>();

            // The server's URL and payload key are handed over through the environment, before the
            // mock-local configuration is selected.
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, _server.Url);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, _server.PayloadKey);
            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.MOCK_LOCAL_CONFIG);
            // The static client is cleared, so the service is not handed one left over from an
            // earlier test.
            HttpService.HttpClient = null;
            _service = DependencyService.Get<HttpService>();

            // The real authentication for store 0101 runs synchronously. Its service list sets the
            // base URLs that the ServiceDescriptor entries resolve against.
            var authentication = AuthenticationService.AuthenticateAsync("0101").GetAwaiter().GetResult();
            ServiceDescriptor.SetBaseUrls(authentication.Services);
            // Registered with this instance as the recipient, which Dispose uses to unregister it.
            Messenger.Default.Register<DisplayStatusMessage>(this, _banners.Add);
        }

        public void Dispose()
        {
            Messenger.Default.Unregister<DisplayStatusMessage>(this);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, null);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, null);
            // Also clears the network-access override that the no-connection test sets.
            Environment.SetEnvironmentVariable(Xamarin.Essentials.Connectivity.NetworkAccessSetting, null);
            _server.Dispose();
        }

        /// <summary>
        /// Posts an empty stats list with the service's default options.
        /// </summary>
        Task<GenericResponse> SendStats() => _service.Post<GenericResponse>(ServiceDescriptor.ADD_STATS, new { Stats = new object[0] });

        /// <summary>
        /// Each code maps to one banner text. CR 90 gives the technical post error, CR 91 the
        /// server's own message (the string in the data), and CR 100 the "server unavailable" text.
        /// </summary>
        [Theory]
        [InlineData(90, null)]
        [InlineData(91, "Le service est momentanément indisponible, veuillez réessayer plus tard.")]
        [InlineData(100, null)]
        public async Task ErrorAndMaintenanceCodes_ShowTheirBanner(int cr, string serverMessage)
        {
            _server.Force(cr, StatsPath);

            var response = await SendStats();

            // The response is still returned, carrying the forced code.
            Assert.Equal(cr, response.Code);
            var expected = cr == 90 ? TextResources.Technical_Server_Error_Post
                : cr == 91 ? serverMessage
                : TextResources.Commun_ErreurServerIndisponible_Message;
            // Assert.Single also proves the error produced exactly one banner.
            Assert.Equal(expected, Assert.Single(_banners).Message);
        }

        [Fact]
        public async Task Cr80_Reauthenticates_AndReplaysTheCall()
        {
            // The token before the call, compared afterwards to show that a new authentication
            // took place.
            var firstToken = Bill.AppContext.Context.Token;
            _server.Force(80, StatsPath);

            var response = await SendStats();

            // After CR 80 the call is replayed and succeeds with code 0, and no banner is shown.
            Assert.True(response.IsSuccessful);
            Assert.Equal(0, response.Code);
            Assert.NotEqual(firstToken, Bill.AppContext.Context.Token);
            Assert.Empty(_banners);
        }

        [Fact]
        public async Task Cr60_LogsOut_AndAsksForTheCardAgainOnce()
        {
            // A desync waits for the card's refresh screen to release the semaphore.
            if (Bill.AppContext.DesyncSemaphore.CurrentCount == 0)
                Bill.AppContext.DesyncSemaphore.Release();
            // Two counters show that the refresh request and the card deletion happen once, even
            // though two calls get CR 60.
            var refreshAsked = 0;
            var cardDeleted = 0;
            // The refresh callback only counts and shows no screen, so the test releases the
            // semaphore itself afterwards.
            _service.OnRefreshLoginRequested = (card, firstName) => refreshAsked++;
            Messenger.Default.Register<FidelityCardDeletedMsg>(this, _ => cardDeleted++);
            // The next two calls to the stats path both receive CR 60.
            _server.Force(60, StatsPath, count: 2);

            // Both calls return null instead of a response.
            Assert.Null(await SendStats());
            Assert.Null(await SendStats());

            Messenger.Default.Unregister<FidelityCardDeletedMsg>(this);
            // Stands in for the card refresh screen, which would otherwise release the desync
            // semaphore.
            Bill.AppContext.DesyncSemaphore.Release();
            Assert.Equal(1, refreshAsked);
            Assert.Equal(1, cardDeleted);
            Assert.Empty(_banners);
        }

        [Theory]
        [InlineData(61)]
        [InlineData(63)]
        public async Task Cr61And63_TellTheCardIsReplacedOrDeactivated_ThenLogOut(int cr)
        {
            // Frees the semaphore if an earlier test left it taken, so this test does not start
            // blocked.
            if (Bill.AppContext.ReplaceFidSemaphore.CurrentCount == 0)
                Bill.AppContext.ReplaceFidSemaphore.Release();
            var alerts = new List<string>();
            // The alert is shown at once, on a page of its own.
            var platform = Device.PlatformServices;
            // The current platform and application are saved here and restored before the
            // assertions, so a failing assertion does not leave them replaced.
            var application = Application.Current;
            // Main-thread work now runs inline on the caller, so the alert is raised during the
            // call itself.
            Device.PlatformServices = new InlinePlatform(platform);
            Application.Current = new Application { MainPage = new ContentPage() };
            // Records each alert's message and answers it with true, as a tap on its confirm
            // button would.
            MessagingCenter.Subscribe<Page, Xamarin.Forms.Internals.AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                alerts.Add(alert.Message);
                alert.SetResult(true);
            });
            var loggedOut = 0;
            // The logout callback counts the logouts and releases the card-replacement semaphore.
            _service.OnLogoutRequestedAsync = () =>
            {
                loggedOut++;
                Bill.AppContext.ReplaceFidSemaphore.Release();
                return Task.CompletedTask;
            };
            // Without a platform a page keeps its alerts pending; the test answers them instead.
            typeof(VisualElement).GetProperty("IsPlatformEnabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                ?.SetValue(Application.Current.MainPage, true);
            _server.Force(cr, StatsPath);

            Assert.Null(await SendStats());
            // Polls for up to 100 × 50 ms = 5 s for the logout, which may come after the call
            // returns.
            for (int wait = 0; wait < 100 && loggedOut == 0; wait++)
                await Task.Delay(50);

            MessagingCenter.Unsubscribe<Page, Xamarin.Forms.Internals.AlertArguments>(this, Page.AlertSignalName);
            // Other tests' pages may be answering alerts at the same time: only the card's are counted.
            var cardAlerts = alerts.Where(alert => alert == TextResources.Compte_Carte_Remplacer || alert == TextResources.Compte_Carte_Dissocier);
            // Restored before the asserts, so other tests get the original platform and
            // application back.
            Application.Current = application;
            Device.PlatformServices = platform;
            // Exactly one card alert is expected. CR 61 gives the "replace" text and CR 63 the
            // "dissociate" text.
            Assert.Equal(new[] { cr == 61 ? TextResources.Compte_Carte_Remplacer : TextResources.Compte_Carte_Dissocier }, cardAlerts);
            Assert.Equal(1, loggedOut);
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public async Task NoConnection_WarnsUnlessSilent_AndSendsNothing(bool silentErrorMode, int expectedBanners)
        {
            // Connectivity reports no network access while this override is set.
            Environment.SetEnvironmentVariable(Xamarin.Essentials.Connectivity.NetworkAccessSetting, "None");
            // A CR 90 is forced but should stay unconsumed. The final call proves that no post
            // reached the server.
            _server.Force(90, StatsPath);

            var response = await _service.Post<GenericResponse>(ServiceDescriptor.ADD_STATS, new { Stats = new object[0] }, silentErrorMode: silentErrorMode);

            // A response object still comes back, but with no code.
            Assert.Null(response.Code);
            // A non-silent post gives one banner, and a silent post gives none.
            Assert.Equal(expectedBanners, _banners.Count);
            // Passes trivially when no banner was recorded.
            Assert.All(_banners, banner => Assert.Equal(TextResources.Commun_Bandeau_PasInternet, banner.Message));
            // With throwsOnServerException set, the lack of a connection throws instead of
            // returning, even in silent mode.
            await Assert.ThrowsAsync<NoConnectionException>(() => _service.Post<GenericResponse>(ServiceDescriptor.ADD_STATS, throwsOnServerException: true, silentErrorMode: true));
            // The forced answer is still waiting: nothing reached the server.
            Environment.SetEnvironmentVariable(Xamarin.Essentials.Connectivity.NetworkAccessSetting, null);
            // Once the network is back, the first post still receives the CR 90 forced earlier.
            Assert.Equal(90, (await SendStats()).Code);
        }

        /// <summary>Runs what is sent to the main thread at once; the rest as the platform in place does.</summary>
        class InlinePlatform : Xamarin.Forms.Internals.IPlatformServices
        {
            readonly Xamarin.Forms.Internals.IPlatformServices _platform;
            public InlinePlatform(Xamarin.Forms.Internals.IPlatformServices platform) => _platform = platform;
            /// <summary>
            /// Reporting that no invoke is required lets callers run their code straight away on
            /// the current thread.
            /// </summary>
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => _platform.RequestedTheme;
            public string RuntimePlatform => _platform.RuntimePlatform;
            /// <summary>
            /// Runs the action synchronously on the calling thread instead of queueing it.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Xamarin.Forms.Internals.Ticker CreateTicker() => _platform.CreateTicker();
            public System.Reflection.Assembly[] GetAssemblies() => _platform.GetAssemblies();
            public string GetHash(string input) => _platform.GetHash(input);
            public string GetMD5Hash(string input) => _platform.GetMD5Hash(input);
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => _platform.GetNamedSize(size, targetElementType, useOldSizes);
            public Color GetNamedColor(string name) => _platform.GetNamedColor(name);
            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => _platform.GetStreamAsync(uri, cancellationToken);
            public Xamarin.Forms.Internals.IIsolatedStorageFile GetUserStoreForApplication() => _platform.GetUserStoreForApplication();
            public void OpenUriAction(Uri uri) => _platform.OpenUriAction(uri);
            public void StartTimer(TimeSpan interval, Func<bool> callback) => _platform.StartTimer(interval, callback);
            public void QuitApplication() => _platform.QuitApplication();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => _platform.GetNativeSize(view, widthConstraint, heightConstraint);
        }
    }
}
