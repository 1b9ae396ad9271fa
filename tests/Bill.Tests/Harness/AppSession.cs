using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Bill.Business.Core;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Host;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.Tests.Harness
{
    /// <summary>
    /// The real App started as the text host starts it (stubs/Bill.Host: headless platform, device
    /// services, App, OnStart), on a data folder of its own and pointed at a StandInServer through
    /// the MOCK_LOCAL settings. Drive it with the host's commands (Do("tap 3"), Tap("Passer"),
    /// Type("Ville", "69002")) and read it back as text (Screen()) or as objects (Page,
    /// ViewModel&lt;T&gt;(), OnMain). Use in a test class of [Collection(AppCollection.Name)].
    /// Disposing puts back the environment and the process's Xamarin.Forms platform.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        private static readonly string[] Settings =
        {
            "BILL_DATA_DIR", ConfigurationSettings.MockLocalUrlSetting, ConfigurationSettings.MockLocalPayloadKeySetting,
            ConfigurationSettings.SettingsFileSetting, "BILL_HOST_INSTALLED_APPS", "BILL_LATITUDE", "BILL_LONGITUDE",
            Xamarin.Essentials.Connectivity.NetworkAccessSetting
        };

        private static IPlatformServices _headlessServices;
        private static Xamarin.Forms.Internals.DeviceInfo _headlessInfo;

        private readonly Dictionary<string, string> _previousSettings;
        private readonly IPlatformServices _previousServices;
        private readonly Xamarin.Forms.Internals.DeviceInfo _previousInfo;
        private readonly Application _previousApplication;

        public HostDriver Driver { get; }
        public string DataFolder { get; }

        private AppSession(HostDriver driver, string dataFolder, Dictionary<string, string> previousSettings,
            IPlatformServices previousServices, Xamarin.Forms.Internals.DeviceInfo previousInfo, Application previousApplication)
        {
            Driver = driver;
            DataFolder = dataFolder;
            _previousSettings = previousSettings;
            _previousServices = previousServices;
            _previousInfo = previousInfo;
            _previousApplication = previousApplication;
        }

        /// <summary>
        /// Starts the App. dataFolder null: a new empty folder (a first start); give the folder of
        /// an earlier session to start again on what it kept. staffDevice: the chain's staff app is
        /// installed (the environment choice shows). latitude/longitude: the device's position.
        /// </summary>
        public static AppSession Start(StandInServer server, string dataFolder = null, bool staffDevice = true,
            double? latitude = null, double? longitude = null)
        {
            var previousSettings = Settings.ToDictionary(name => name, Environment.GetEnvironmentVariable);
            dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "bill-app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("BILL_DATA_DIR", dataFolder);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, server?.Url);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, server?.PayloadKey);
            Environment.SetEnvironmentVariable(ConfigurationSettings.SettingsFileSetting, Path.Combine(dataFolder, "no-settings.json"));
            Environment.SetEnvironmentVariable("BILL_HOST_INSTALLED_APPS", staffDevice ? "com.galmetro.galmetro" : "none");
            Environment.SetEnvironmentVariable("BILL_LATITUDE", latitude?.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Environment.SetEnvironmentVariable("BILL_LONGITUDE", longitude?.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Another test's platform, if one was set up (both getters throw before any).
            IPlatformServices previousServices = null;
            Xamarin.Forms.Internals.DeviceInfo previousInfo = null;
            try
            {
                previousServices = Device.PlatformServices;
                previousInfo = Device.Info;
            }
            catch (InvalidOperationException)
            {
            }
            var previousApplication = Application.Current;

            if (_headlessServices == null)
            {
                HeadlessPlatform.Init();
                _headlessServices = Device.PlatformServices;
                _headlessInfo = Device.Info;
            }
            Device.PlatformServices = _headlessServices;
            Device.Info = _headlessInfo;

            // A process starts the app once; these live as long as it does. A new session is a new
            // process for them: a new device folder, a new context, the default HTTP client.
            ForgetServices(typeof(App).Assembly);
            Reset(typeof(Bill.AppContext), "_context");
            Reset(typeof(CacheService), "_current");
            Reset(typeof(Xamarin.Essentials.Geolocation), "_lastKnown");
            Reset(typeof(Bill.Business.Models.Liste.ListeMemoManager), "_shared");
            // Xamarin.Forms posts one layout pass at a time: one an earlier session posted and never ran would stop the next.
            Reset(typeof(Layout), "s_relayoutInProgress");
            GalaSoft.MvvmLight.Messaging.Messenger.Reset();
            ForgetQueueListeners();
            HttpService.HttpClient = null;
            ForgetConsentClient();
            HeadlessPlatform.Loop.Invoke(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false));

            var driver = HostDriver.Start(Bill.Host.Program.CreateApp);
            var session = new AppSession(driver, dataFolder, previousSettings, previousServices, previousInfo, previousApplication);
            session.AcceptConsent();
            return session;
        }

        /// <summary>
        /// Drops the DependencyService's instances of the app's own classes (NavigationService,
        /// ViewFactory, HttpService ...), so the new App registers and makes them anew.
        /// </summary>
        private static void ForgetServices(Assembly assembly)
        {
            var implementations = (System.Collections.IDictionary)typeof(DependencyService)
                .GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                .First(field => typeof(System.Collections.IDictionary).IsAssignableFrom(field.FieldType) && field.FieldType.GetGenericArguments().FirstOrDefault() == typeof(Type))
                .GetValue(null);
            lock (implementations)
            {
                foreach (var type in implementations.Keys.Cast<Type>().Where(type => type.Assembly == assembly).ToList())
                    implementations.Remove(type);
            }
        }

        /// <summary>
        /// The queues' shared loader refreshes every few seconds while it has listeners: an earlier
        /// session's queue pages would keep its loop (and its offline banners) going into this one.
        /// Without them the loop ends on its next turn; the next queue page makes a new loader.
        /// </summary>
        private static void ForgetQueueListeners()
        {
            var loader = typeof(Bill.ViewModels.FileAttente.FilesAttenteViewModel).GetField("_loader", BindingFlags.Static | BindingFlags.NonPublic);
            if (loader.GetValue(null) is Bill.ViewModels.FileAttente.FileAttenteLoader previous)
            {
                var listeners = (System.Collections.IDictionary)typeof(Bill.ViewModels.FileAttente.FileAttenteLoader)
                    .GetField("_listeners", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(previous);
                HeadlessPlatform.Loop.Invoke(() => { listeners.Clear(); return true; });
            }
            Reset(typeof(Bill.ViewModels.FileAttente.FilesAttenteViewModel), "_loader");
        }

        /// <summary>
        /// OneTrustBuilder's one instance keeps the first caller's client and callbacks (a later Init
        /// does nothing): dropping the client lets the next App, or a consent test, set up its own.
        /// </summary>
        internal static void ForgetConsentClient()
        {
            typeof(OneTrust.OneTrustBuilder).GetProperty("OneTrustClient", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(OneTrust.OneTrustBuilder.Instance, null);
        }

        private static void Reset(Type type, string field)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
        }

        public MainLoop Loop => HeadlessPlatform.Loop;

        /// <summary>A host command (tap N, type N TEXT, back, open LINK, wait MS ...); returns what the host prints.</summary>
        public string Do(string command) => Driver.Execute(command);

        /// <summary>The screen as the host shows it, numbered.</summary>
        public string Screen() => Driver.Render();

        /// <summary>If the consent banner is in front, accepts all (the banner's own command) and waits for the app.</summary>
        public void AcceptConsent()
        {
            var shown = OnMain(() =>
            {
                if (!(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault() is OneTrust.Views.BandeauConsentementPage banner))
                    return false;
                ((OneTrust.ViewModels.BandeauConsentementViewModel)banner.BindingContext).AcceptAllCommand.Execute(null);
                return true;
            });
            if (shown)
                Loop.WaitIdle(HostDriver.Settle, HostDriver.Limit);
        }

        /// <summary>Taps the first numbered element whose text contains text.</summary>
        public string Tap(string text)
        {
            AcceptConsent();
            Screen();
            var item = Driver.Find(text) ?? throw new InvalidOperationException("no [..] " + text + " on the screen:\n" + Screen());
            return Do("tap " + item.Number);
        }

        /// <summary>Types value into the first numbered entry or picker whose text contains text (a picker takes an item's number or text).</summary>
        public string Type(string text, string value)
        {
            AcceptConsent();
            Screen();
            var item = Driver.Find(text) ?? throw new InvalidOperationException("no [..] " + text + " on the screen:\n" + Screen());
            return Do("type " + item.Number + " " + value);
        }

        /// <summary>Taps the first numbered element drawn after the first line that contains text (e.g. a list item's button).</summary>
        public string TapAfter(string text)
        {
            AcceptConsent();
            var lines = Screen().Split('\n');
            var start = Array.FindIndex(lines, line => line.Contains(text));
            var number = lines.Skip(start + 1).Select(line => System.Text.RegularExpressions.Regex.Match(line, @"^\s*\[(\d+)\]")).FirstOrDefault(match => match.Success);
            if (start < 0 || number == null)
                throw new InvalidOperationException("nothing to tap after " + text + " on the screen:\n" + string.Join("\n", lines));
            return Do("tap " + number.Groups[1].Value);
        }

        /// <summary>
        /// From the first start to the tabs of a store: the onboarding skipped, the stand-in server's
        /// environment (MOCK_LOCAL) picked, the store searched by its postcode and chosen; returns once
        /// the app has authenticated and its context holds the store.
        /// </summary>
        public void ChooseStore(string store = "Bill Hyper Lyon Confluence", string postcode = "69002")
        {
            Tap("Passer");
            Tap("Choisir mon magasin");
            Expect(() => Page?.GetType().Name == "OnBoardingSelectMagasinView", "the store choice");
            Type("Environnement", ConfigurationSettings.MOCK_LOCAL_CONFIG);
            Type("Ville, Code postal", postcode);
            Expect(() => Screen().Contains(store), store + " in the list");
            TapAfter(store);
            Expect(() => App.AppContext.IsInitialized && App.AppContext.CurrentMagasin?.Name == store, "the tabs of " + store);
        }

        private void Expect(Func<bool> condition, string what)
        {
            if (!WaitUntil(condition))
                throw new InvalidOperationException("no " + what + " on the screen:\n" + Screen());
        }

        public T OnMain<T>(Func<T> func) => Loop.Invoke(func);

        /// <summary>The page the user sees under the popups (the top modal, else the main page), inside its navigation page.</summary>
        public Page Page => OnMain(() => Bill.Host.Screen.Visible(Driver.Screen.TopPage()));

        /// <summary>What is in front: the top popup, else Page.</summary>
        public Page Front => OnMain(() => Bill.Host.Screen.Visible(Driver.Screen.Front()));

        /// <summary>The view model of type T in front: the top popup's, else the page's.</summary>
        public T ViewModel<T>() where T : class => OnMain(() => Front?.BindingContext as T ?? Page?.BindingContext as T);

        /// <summary>Pending alerts (title and message), oldest first.</summary>
        public IReadOnlyList<string> Alerts => OnMain(() => Driver.Screen.Dialogs.OfType<AlertArguments>().Select(alert => alert.Title + ": " + alert.Message).ToList());

        /// <summary>Waits (up to timeout) for condition, read on the main thread, to hold; then for the app to settle.</summary>
        public bool WaitUntil(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (!OnMain(condition))
            {
                AcceptConsent();
                if (DateTime.UtcNow > end)
                    return false;
                Thread.Sleep(50);
            }
            Loop.WaitIdle(HostDriver.Settle, HostDriver.Limit);
            return true;
        }

        public void Dispose()
        {
            Loop.WaitIdle(HostDriver.Settle, HostDriver.Limit);
            Driver.Screen.Dispose();
            foreach (var setting in _previousSettings)
                Environment.SetEnvironmentVariable(setting.Key, setting.Value);
            if (_previousServices != null)
            {
                Device.PlatformServices = _previousServices;
                Device.Info = _previousInfo;
            }
            Application.Current = _previousApplication;
        }
    }
}
