// Test helper: the least of a Xamarin.Forms platform that 006's view models and pages need in a test
// (main-thread calls are queued, not run), an Application whose main page is a NavigationPage, and a
// data folder (BILL_DATA_DIR) of the test run's own.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.Tests.OneTrustTests
{
    /// <summary>
    /// Each test class calls Init from its constructor. The lock and the flag make the setup run
    /// once per process, so every later test shares the same Application, platform services and
    /// data folder.
    /// </summary>
    internal static class FormsTestPlatform
    {
        /// <summary>
        /// Guards _initialized so that two test classes constructed in parallel cannot both set
        /// Forms up.
        /// </summary>
        static readonly object Lock = new object();
        static bool _initialized;

        /// <summary>
        /// Actions given to Device.BeginInvokeOnMainThread wait here until a test dequeues and runs
        /// them; nothing in this class drains the queue.
        /// </summary>
        public static ConcurrentQueue<Action> MainThreadQueue { get; } = new ConcurrentQueue<Action>();

        public static void Init()
        {
            lock (Lock)
            {
                if (_initialized)
                    return;
                // A BILL_DATA_DIR that is already set is kept. Otherwise a new temp folder is
                // made, named with the Guid in "N" format (32 hex digits, no dashes), so each run
                // gets a folder of its own.
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("BILL_DATA_DIR")))
                {
                    var folder = Path.Combine(Path.GetTempPath(), "bill-tests-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(folder);
                    Environment.SetEnvironmentVariable("BILL_DATA_DIR", folder);
                }
                // The platform services, the device info and the resources provider are set before
                // the Application is built, because Forms' Application reads its system resources
                // through DependencyService.
                Device.PlatformServices = new PlatformServices(MainThreadQueue);
                Device.Info = new TestDeviceInfo();
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                // The main page is a NavigationPage so that code under test can push and pop
                // through Application.Current.MainPage.Navigation.
                Application.Current = new Application { MainPage = new NavigationPage(new ContentPage()) };
                // The flag is set last, inside the lock, so if any step above throws, the next
                // Init tries the whole setup again.
                _initialized = true;
            }
        }

        class PlatformServices : IPlatformServices
        {
            readonly ConcurrentQueue<Action> _queue;

            public PlatformServices(ConcurrentQueue<Action> queue) => _queue = queue;

            /// <summary>
            /// Forms is told that no thread needs a hop to the main thread. BeginInvokeOnMainThread
            /// still queues its action instead of running it inline.
            /// </summary>
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => _queue.Enqueue(action);
            /// <summary>
            /// Code that animates throws here, and so does code that asks for isolated storage
            /// below, so either fails loudly in a test.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            /// <summary>
            /// Both hash methods give back the input unchanged.
            /// </summary>
            public string GetHash(string input) => input;
            public string GetMD5Hash(string input) => input;
            /// <summary>
            /// Every named font size is 14, and every native size below is zero.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) { }
            /// <summary>
            /// The callback is never called, so code driven by a timer does not advance in a test.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) { }
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class TestDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// 1080x1920 pixels at scaling factor 3 give the 360x640 scaled size.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }
    }
}
