// Stands in for the chain's backend: its state, kept in memory and seeded from the data files.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Bill.Server.Server
{
    /// <summary>
    /// One device known to the server: the token(s) it was given, its store and the loyalty card linked
    /// to it. Areas may keep more per-device values in Values.
    /// </summary>
    public class Session
    {
        public string MobileId { get; init; }
        public string Token { get; set; }
        public string StoreId { get; set; }
        public string CardNumber { get; set; }
        public JsonObject Values { get; } = new JsonObject();
    }

    /// <summary>
    /// All state of the stand-in backend. Handlers run one at a time under Lock, so they may read and
    /// change the JSON trees freely.
    /// </summary>
    public class Backend
    {
        private static readonly JsonDocumentOptions ReadOptions = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        private readonly Dictionary<string, JsonNode> _data = new Dictionary<string, JsonNode>();
        private readonly Dictionary<string, Session> _sessionsByDevice = new Dictionary<string, Session>();
        private readonly Dictionary<string, Session> _sessionsByToken = new Dictionary<string, Session>();

        public Backend(Settings settings)
        {
            Settings = settings;
        }

        public Settings Settings { get; }
        public object Lock { get; } = new object();

        /// <summary>
        /// The parsed data file Data/{name}.json, loaded on first use. Comments are allowed, and the
        /// text {BASE_URL} is replaced by the server's own URL.
        /// </summary>
        public JsonNode Data(string name)
        {
            if (!_data.TryGetValue(name, out var node))
            {
                var path = Path.Combine(Settings.DataFolder, name + ".json");
                var text = File.ReadAllText(path).Replace("{BASE_URL}", Settings.BaseUrl);
                node = JsonNode.Parse(text, documentOptions: ReadOptions);
                _data[name] = node;
            }
            return node;
        }

        /// <summary>Forgets every change and every session: the next reads start again from the files.</summary>
        public void Reset()
        {
            _data.Clear();
            _sessionsByDevice.Clear();
            _sessionsByToken.Clear();
        }

        public Session SessionOfToken(string token)
        {
            return token != null && _sessionsByToken.TryGetValue(token, out var session) ? session : null;
        }

        /// <summary>The session of a device, or null when it has not authenticated since the start or the last reset.</summary>
        public Session SessionOfDevice(string mobileId)
        {
            return mobileId != null && _sessionsByDevice.TryGetValue(mobileId, out var session) ? session : null;
        }

        /// <summary>
        /// Gives the device a new token. Its earlier tokens stay valid, so calls already on their way
        /// are not turned away.
        /// </summary>
        public Session SignIn(string mobileId)
        {
            mobileId ??= string.Empty;
            if (!_sessionsByDevice.TryGetValue(mobileId, out var session))
            {
                session = new Session { MobileId = mobileId };
                _sessionsByDevice[mobileId] = session;
            }
            session.Token = Guid.NewGuid().ToString("N");
            _sessionsByToken[session.Token] = session;
            return session;
        }

        public JsonArray Stores => (JsonArray)Data("stores")["Magasins"];
        public JsonArray Accounts => (JsonArray)Data("accounts")["Comptes"];

        public JsonObject Store(string id)
        {
            return id == null ? null : Stores.OfType<JsonObject>().FirstOrDefault(s => (string)s["IdPdv"] == id);
        }

        public JsonObject Account(string cardNumber)
        {
            return cardNumber == null ? null : Accounts.OfType<JsonObject>().FirstOrDefault(a => (string)a["NoCarte"] == cardNumber);
        }
    }
}
