// Stands in for Xamarin.Forms.Platform.Android (what Forms.Init sets up on a phone): the platform
// services Xamarin.Forms asks the device for, with no screen. RuntimePlatform is Android, since this
// host takes the place of the Android head.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Rg.Plugins.Popup.Services;

namespace Bill.Host
{
    public static class HeadlessPlatform
    {
        static readonly object Gate = new object();

        /// <summary>The app's main thread.</summary>
        public static MainLoop Loop { get; private set; }

        /// <summary>Where the device keeps the app's files: Xamarin.Essentials' AppDataDirectory (BILL_DATA_DIR).</summary>
        public static string DataDirectory => Xamarin.Essentials.FileSystem.AppDataDirectory;

        /// <summary>Sets up Xamarin.Forms for a headless run; call once before creating the App (again is harmless).</summary>
        public static void Init()
        {
            lock (Gate)
            {
                if (Loop != null)
                    return;
                Loop = new MainLoop();
                Device.PlatformServices = new PlatformServices(Loop);
                Device.Info = new HeadlessDeviceInfo();
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.Register<IDeserializer, PropertiesStore>();
                Screen.TopPopup = () => PopupNavigation.Instance.PopupStack.LastOrDefault();
                Screen.PopPopup = () => PopupNavigation.Instance.PopAsync();
            }
        }

        sealed class PlatformServices : IPlatformServices
        {
            readonly MainLoop _loop;
            static readonly HttpClient Http = new HttpClient();

            public PlatformServices(MainLoop loop) => _loop = loop;

            public bool IsInvokeRequired => !_loop.IsOnLoop;

            /// <summary>
            /// The requested theme is always Light here, whereas on Android Xamarin.Forms follows
            /// the device's light or dark system setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => _loop.Post(action);

            public Ticker CreateTicker() => new FinishingTicker(_loop);

            public Assembly[] GetAssemblies() =>
                AppDomain.CurrentDomain.GetAssemblies()
                    .Concat(new[] { typeof(Element).Assembly, typeof(Xamarin.Forms.Xaml.Extensions).Assembly })
                    .Distinct().ToArray();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            // Android's sizes in sp for the named font sizes.
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Subtitle: return 16;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            /// <summary>
            /// Every name gives Color.Default in this stub, whereas on Android Xamarin.Forms looks
            /// the name up among the platform's own colours.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(DataDirectory, "store"));

            /// <summary>
            /// A link is only written to the console here; on a phone Xamarin.Forms hands it to
            /// Android, which opens it in another app such as the browser.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine("  ~ open in browser: " + uri);

            public void StartTimer(TimeSpan interval, Func<bool> callback) => _loop.StartTimer(interval, callback);

            public void QuitApplication() => Environment.Exit(0);

            // No native views measure themselves: each leaf takes what it asked for, or nothing.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(Math.Max(0, view.WidthRequest), Math.Max(0, view.HeightRequest)));
        }

        /// <summary>
        /// No frames are drawn, so an animation runs to its end on the next turn of the loop; one started while
        /// others finish (the ticker stays enabled) is finished on the turn after.
        /// </summary>
        sealed class FinishingTicker : Ticker
        {
            readonly MainLoop _loop;
            bool _on;
            public FinishingTicker(MainLoop loop) => _loop = loop;
            protected override void EnableTimer() { _on = true; _loop.Post(Finish); }
            protected override void DisableTimer() => _on = false;
            void Finish() { SendFinish(); if (_on) _loop.Post(Finish); }
        }

        /// <summary>The screen of Xamarin.Essentials' main display (BILL_DISPLAY_WIDTH, BILL_DISPLAY_DENSITY), 16:9 upright.</summary>
        sealed class HeadlessDeviceInfo : DeviceInfo
        {
            static Xamarin.Essentials.DisplayInfo Display => Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            public override Size PixelScreenSize => new Size(Display.Width, Display.Width * 16 / 9);
            public override Size ScaledScreenSize => new Size(Display.Width / Display.Density, Display.Width * 16 / 9 / Display.Density);
            public override double ScalingFactor => Display.Density;
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                var dictionary = new ResourceDictionary();
                foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                                            Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                    dictionary[key] = new Style(typeof(Label));
                return dictionary;
            }
        }

        /// <summary>Application.Properties, kept in one file as on Android.</summary>
        sealed class PropertiesStore : IDeserializer
        {
            static string FilePath => Path.Combine(DataDirectory, "PropertyStore.forms");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!File.Exists(FilePath))
                    return Task.FromResult<IDictionary<string, object>>(null);
                using (var stream = File.OpenRead(FilePath))
                    return Task.FromResult((IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                using (var stream = File.Create(FilePath))
                    new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }
        }

        /// <summary>The app's private storage (used by Xamarin.Forms' image cache).</summary>
        sealed class FolderStore : IIsolatedStorageFile
        {
            readonly string _root;
            public FolderStore(string root) { _root = root; Directory.CreateDirectory(root); }
            string Full(string path) => Path.Combine(_root, path);
            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
        }
    }
}
