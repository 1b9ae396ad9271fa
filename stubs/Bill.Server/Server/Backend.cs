// Stands in for the chain's backend: its state, kept in memory and seeded from the data files (and kept in a
// state file across restarts when the settings name one, as the chain's database keeps it).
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
        public JsonObject Values { get; init; } = new JsonObject();
    }

    /// <summary>
    /// All state of the stand-in backend. Handlers run one at a time under Lock, so they may read and
    /// change the JSON trees freely. With Settings.StateFile, the sessions and the loaded data trees (with
    /// the changes the calls made to them) are read from that file at start and written to it by Save.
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
            Load();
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
            Save();
        }

        private string _saved;

        /// <summary>Writes the sessions and the loaded data trees to the state file, when one is set and they changed.</summary>
        public void Save()
        {
            if (Settings.StateFile == null)
            {
                return;
            }
            var sessions = new JsonArray();
            foreach (var session in _sessionsByDevice.Values)
            {
                sessions.Add(new JsonObject
                {
                    ["MobileId"] = session.MobileId,
                    ["Token"] = session.Token,
                    ["Tokens"] = new JsonArray(_sessionsByToken.Where(t => t.Value == session).Select(t => (JsonNode)t.Key).ToArray()),
                    ["StoreId"] = session.StoreId,
                    ["CardNumber"] = session.CardNumber,
                    ["Values"] = session.Values.DeepClone()
                });
            }
            var data = new JsonObject();
            foreach (var tree in _data)
            {
                data[tree.Key] = tree.Value?.DeepClone();
            }
            var text = new JsonObject { ["Sessions"] = sessions, ["Data"] = data }.ToJsonString();
            if (text == _saved)
            {
                return;
            }
            var folder = Path.GetDirectoryName(Path.GetFullPath(Settings.StateFile));
            Directory.CreateDirectory(folder);
            var temporary = Settings.StateFile + ".tmp";
            File.WriteAllText(temporary, text);
            File.Move(temporary, Settings.StateFile, overwrite: true);
            _saved = text;
        }

        private void Load()
        {
            if (Settings.StateFile == null || !File.Exists(Settings.StateFile))
            {
                return;
            }
            JsonObject state;
            try
            {
                state = JsonNode.Parse(File.ReadAllText(Settings.StateFile)) as JsonObject;
            }
            catch (JsonException e)
            {
                Console.Error.WriteLine($"[bill-server] state file {Settings.StateFile} unreadable, starting from the data files: {e.Message}");
                return;
            }
            foreach (var tree in (state?["Data"] as JsonObject)?.ToList() ?? new List<KeyValuePair<string, JsonNode>>())
            {
                _data[tree.Key] = tree.Value?.DeepClone();
            }
            foreach (var saved in (state?["Sessions"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var session = new Session
                {
                    MobileId = (string)saved["MobileId"] ?? string.Empty,
                    Token = (string)saved["Token"],
                    StoreId = (string)saved["StoreId"],
                    CardNumber = (string)saved["CardNumber"],
                    Values = saved["Values"]?.DeepClone() as JsonObject ?? new JsonObject()
                };
                _sessionsByDevice[session.MobileId] = session;
                foreach (var token in (saved["Tokens"] as JsonArray)?.Select(t => (string)t).Where(t => t != null) ?? Enumerable.Empty<string>())
                {
                    _sessionsByToken[token] = session;
                }
            }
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
