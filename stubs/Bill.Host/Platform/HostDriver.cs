// Stands in for the phone's touch screen, keyboard and back key, and for the links Android hands
// to the app: runs one text command against the app on its main thread and returns the new screen.
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Host
{
    public sealed class HostDriver
    {
        public const string Help =
            "commands: tap N | tap TEXT (the first numbered element showing TEXT) | tap N X,Y (a point of it, fractions of its width and height: a catalogue page's product) | type N TEXT (into a web view: a link it follows) | move N K (a list's row to place K) | scan CODE [FORMAT] (a barcode shown to the scanner's camera; FORMAT: the one the scanner reads, else EAN_13) | back | open LINK | shortcuts | shortcut N | push TITLE | BODY | LINK (a push into the inbox) | network None|Internet (the device's connection) | show | wait [MS] | help | quit";

        readonly TextRenderer _renderer = new TextRenderer();
        string _lastScreen;

        /// <summary>How long the main thread must be idle before the screen is read (BILL_HOST_SETTLE_MS, default 400).</summary>
        public static TimeSpan Settle { get; set; } = TimeSpan.FromMilliseconds(
            int.TryParse(Environment.GetEnvironmentVariable("BILL_HOST_SETTLE_MS"), out var ms) ? ms : 400);

        /// <summary>The longest a command waits for the main thread to settle (BILL_HOST_LIMIT_MS, default 5000): a screen that keeps ticking is read then.</summary>
        public static TimeSpan Limit { get; set; } = TimeSpan.FromMilliseconds(
            int.TryParse(Environment.GetEnvironmentVariable("BILL_HOST_LIMIT_MS"), out var limit) ? limit : 5000);

        public Screen Screen { get; }

        public MainLoop Loop => HeadlessPlatform.Loop;

        /// <summary>Takes the started app's screen; call from any thread.</summary>
        public HostDriver(Screen screen)
        {
            Screen = screen;
        }

        /// <summary>Creates the app on the main thread (after HeadlessPlatform.Init) and starts it as Android would.</summary>
        public static HostDriver Start(Func<Application> createApp)
        {
            HeadlessPlatform.Init();
            var screen = HeadlessPlatform.Loop.Invoke(() =>
            {
                var s = new Screen(createApp());
                s.Start();
                return s;
            });
            var driver = new HostDriver(screen);
            driver.Loop.WaitIdle(Settle, Limit);
            return driver;
        }

        /// <summary>The screen as text, numbered for tap/type.</summary>
        public string Render()
        {
            var text = Loop.Invoke(() => _renderer.Render(Screen));
            for (int i = 0; i < 3 && _renderer.Loaded; i++)
            {
                Loop.WaitIdle(Settle, Limit);
                text = Loop.Invoke(() => _renderer.Render(Screen));
            }
            return _lastScreen = text;
        }

        public TextRenderer.Item Item(int number) => _renderer.Items.FirstOrDefault(i => i.Number == number);

        /// <summary>The first numbered element of the last drawing whose text contains text (any case).</summary>
        public TextRenderer.Item Find(string text) => _renderer.Items.FirstOrDefault(i => i.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);

        /// <summary>
        /// Runs a command, waits for the app to settle and returns what to print: a message and/or
        /// the screen when it changed. Returns null for quit.
        /// </summary>
        public string Execute(string command)
        {
            var words = (command ?? "quit").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            string message = null;
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                case "exit":
                    return null;
                case "help":
                    return Help;
                case "show":
                    _lastScreen = null;
                    break;
                case "wait":
                    System.Threading.Thread.Sleep(words.Length > 1 && int.TryParse(words[1], out var wait) ? wait : 1000);
                    break;
                case "tap":
                case "type":
                case "move":
                    message = Act(words);
                    break;
                case "scan":
                    var scanner = _renderer.Scanner;
                    if (words.Length < 2 || scanner == null)
                        return scanner == null ? "no scanner on the screen" : "scan needs a code";
                    if (!Enum.TryParse<ZXing.BarcodeFormat>(words.Length > 2 ? words[2] : scanner.Formats?.Count == 1 ? scanner.Formats[0].ToString() : "EAN_13", true, out var format))
                        return "scan needs a format from: " + string.Join(", ", Enum.GetNames(typeof(ZXing.BarcodeFormat)));
                    // The code reaches the scanner as a finished scan of the given format: no
                    // camera frame is decoded, so a code the real scanner could not read still
                    // gets through.
                    Loop.Invoke(() => scanner.ReportScan(format, words[1]));
                    break;
                case "back":
                    var back = Loop.Invoke(() => Screen.BackAsync());
                    message = back.Wait(Limit) ? back.Result : "back is still running";
                    break;
                case "shortcuts":
                    var shortcuts = Shortcuts();
                    return shortcuts.Length == 0 ? "the app has set no shortcuts" : string.Join(Environment.NewLine, shortcuts.Select((a, i) => "[" + (i + 1) + "] " + a.Title + ": " + a.Subtitle));
                case "shortcut":
                    var all = Shortcuts();
                    message = words.Length > 1 && int.TryParse(words[1], out var n) && n >= 1 && n <= all.Length ? Open(all[n - 1].Id) : "shortcut needs a number from: shortcuts";
                    break;
                case "push":
                    var parts = command.Trim().Substring(words[0].Length).Split('|').Select(p => p.Trim()).ToArray();
                    if (parts[0].Length == 0)
                        return "push needs a title: push TITLE | BODY | LINK";
                    Bill.Host.Services.HostBatchService.Deliver(parts[0], parts.Length > 1 ? parts[1] : "", parts.Length > 2 && parts[2].Length > 0 ? parts[2] : null);
                    message = "push delivered to the inbox";
                    break;
                case "network":
                    if (words.Length < 2 || !Enum.TryParse<Xamarin.Essentials.NetworkAccess>(words[1], true, out var access))
                        return "network needs one of: " + string.Join(", ", Enum.GetNames(typeof(Xamarin.Essentials.NetworkAccess)));
                    // The connection is changed only through this process setting, which
                    // Xamarin.Essentials' Connectivity reads here; no real network goes down, and
                    // HTTP requests still go out as before.
                    Environment.SetEnvironmentVariable(Xamarin.Essentials.Connectivity.NetworkAccessSetting, access.ToString());
                    message = "network: " + access;
                    break;
                case "open":
                    message = words.Length > 1 ? Open(command.Trim().Substring(words[0].Length).Trim()) : "open needs a link";
                    break;
                default:
                    return "unknown command. " + Help;
            }
            Loop.WaitIdle(Settle, Limit);
            var before = _lastScreen;
            var screen = Render();
            var text = message == null ? "" : message + Environment.NewLine;
            return screen == before ? text + "(screen unchanged)" : text + screen.TrimEnd();
        }

        string Act(string[] words)
        {
            if (words.Length < 2)
                return words[0] + " needs a number from the screen";
            TextRenderer.Item item;
            if (int.TryParse(words[1], out var number))
                item = Item(number);
            else if (words[0] == "tap")
                item = Find(string.Join(" ", words.Skip(1)));
            else
                return words[0] + " needs a number from the screen";
            if (item == null)
                return "no [" + words[1] + "] on the screen";
            number = item.Number;
            if (words[0] == "move")
            {
                if (item.Move == null || words.Length < 3 || !int.TryParse(words[2], out var place))
                    return item.Move == null ? "[" + number + "] is not a row that moves" : "move needs the row's new place: move N K";
                Loop.Invoke(() => item.Move(place));
            }
            else if (words[0] == "tap" && item.TapAt != null && words.Length > 2)
            {
                var xy = words[2].Split(',');
                if (xy.Length != 2 || !double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) || !double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                    return "a point is X,Y: fractions of the element's width and height (0.5,0.5 is its middle)";
                Loop.Invoke(() => item.TapAt(new Point(x, y)));
            }
            else if (words[0] == "tap")
            {
                if (item.Tap == null)
                    return "[" + number + "] cannot be tapped; " + (item.Move != null ? "move it" : "type into it");
                Loop.Invoke(item.Tap);
            }
            else
            {
                if (item.Type == null)
                    return "[" + number + "] takes no text; tap it";
                Loop.Invoke(() => item.Type(words.Length > 2 ? words[2] : ""));
            }
            return null;
        }

        /// <summary>The home-screen shortcuts the app has set (Xamarin.Essentials.AppActions); each one's id is a deep link.</summary>
        static Xamarin.Essentials.AppAction[] Shortcuts() => Xamarin.Essentials.AppActions.GetAsync().Result.ToArray();

        /// <summary>A deep link handed to the app the way Android hands an intent's link to Xamarin.Forms.</summary>
        string Open(string link)
        {
            if (!Uri.TryCreate(link, UriKind.Absolute, out var uri))
                return "not a link: " + link;
            var app = Screen.App;
            var handler = app.GetType().GetMethod("OnAppLinkRequestReceived",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(Uri) }, null);
            // Application's own OnAppLinkRequestReceived does nothing, so a link sent to an app
            // that does not override it would be dropped without a word; here it is refused with a
            // message instead.
            if (handler?.DeclaringType == typeof(Application))
                return "the app takes no links (App.OnAppLinkRequestReceived is not overridden)";
            Loop.Invoke(() => app.SendOnAppLinkRequestReceived(uri));
            return null;
        }
    }
}
