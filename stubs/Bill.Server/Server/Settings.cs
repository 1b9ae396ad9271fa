// Stands in for the chain's backend: the server's settings, read from environment variables.
using System.Net;

namespace Bill.Server.Server
{
    /// <summary>
    /// BILL_SERVER_URL: where the server listens and what the services list points back at (loopback only);
    /// else BILL_MOCK_LOCAL_URL or MockLocalUrl of the settings file, as the app's MOCK_LOCAL configuration reads it.
    /// BILL_PAYLOAD_KEY: base64 AES-256 key of the encrypted authentication payload; else
    /// BILL_MOCK_LOCAL_PAYLOAD_KEY or MockLocalPayloadKey of the settings file (the app's MOCK_LOCAL key).
    /// The settings file is the one the app reads: BILL_SETTINGS_FILE, default bill.settings.json in the
    /// working directory. BILL_SERVER_DATA: folder of the seed data files (default: Data beside the server).
    /// BILL_SERVER_STATE: a file the server keeps its state in across restarts (sessions and accounts; default
    /// none: the state is in memory only and every start begins from the data files).
    /// </summary>
    public class Settings
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>Used only by MOCK_LOCAL; any 32-byte base64 key works when both sides share it.</summary>
        public const string DefaultPayloadKey = "NNmwtPcuWWNKhKLeEVnMyh+V81QBxcs4fvxDL+3teco=";

        /// <summary>Path of the authentication call (the app's ConfigurationSettings.GetAuthenticationUrl()).</summary>
        public const string AuthenticationPath = "Authentification/Authentifier";

        /// <summary>Path of the store search list (the app's ConfigurationSettings.GetMagasinUrl()).</summary>
        public const string MagasinListPath = "MonMagasin/RecupererMagasins";

        public string Url { get; init; }
        public string PayloadKey { get; init; }
        public string DataFolder { get; init; }
        public string StateFile { get; init; }

        /// <summary>The URL without its trailing slash, used to build the services' base URLs.</summary>
        public string BaseUrl => Url.TrimEnd('/');

        public static Settings FromEnvironment()
        {
            var file = ReadSettingsFile();
            return new Settings
            {
                Url = Read("BILL_SERVER_URL") ?? Read("BILL_MOCK_LOCAL_URL") ?? (string)file?["MockLocalUrl"] ?? DefaultUrl,
                PayloadKey = Read("BILL_PAYLOAD_KEY") ?? Read("BILL_MOCK_LOCAL_PAYLOAD_KEY") ?? (string)file?["MockLocalPayloadKey"] ?? DefaultPayloadKey,
                DataFolder = Read("BILL_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "Data"),
                StateFile = Read("BILL_SERVER_STATE")
            };
        }

        private static string Read(string name)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        private static System.Text.Json.Nodes.JsonNode ReadSettingsFile()
        {
            var path = Read("BILL_SETTINGS_FILE") ?? "bill.settings.json";
            return File.Exists(path) ? System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(path)) : null;
        }

        /// <summary>
        /// Throws unless the URL names a loopback host (localhost, 127.x.x.x or ::1), so the server is never
        /// reachable from another machine.
        /// </summary>
        public void CheckLoopback()
        {
            if (!Uri.TryCreate(Url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                throw new InvalidOperationException($"BILL_SERVER_URL '{Url}' is not an http URL");
            }
            var host = uri.Host.Trim('[', ']');
            if (!string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                && !(IPAddress.TryParse(host, out var address) && IPAddress.IsLoopback(address)))
            {
                throw new InvalidOperationException($"BILL_SERVER_URL '{Url}' must name a loopback host (127.0.0.1, ::1 or localhost)");
            }
        }
    }
}
