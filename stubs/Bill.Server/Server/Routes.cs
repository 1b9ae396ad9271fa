// Stands in for the chain's backend: one handler per "Code/Operation", registered by the area files under Endpoints/.
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Bill.Server.Server
{
    /// <summary>
    /// An area of the backend (one file under Endpoints/). Every non-abstract class implementing it is
    /// found and registered at start, so a new area only adds its own file, e.g. Endpoints/Account.cs:
    /// <code>
    /// public class Account : IEndpointArea
    /// {
    ///     public void Register(Routes routes)
    ///     {
    ///         routes.Add("MonCompte/SoldesCarte", call => call.Account == null
    ///             ? Envelope.Fail(91, "Aucune carte")
    ///             : Envelope.Ok((JsonObject)call.Account["SoldeFid"]));
    ///     }
    /// }
    /// </code>
    /// Seed data goes in Data/{name}.json (read with call.Backend.Data("name")); per-device values in
    /// call.Session (StoreId, CardNumber, Values).
    /// </summary>
    public interface IEndpointArea
    {
        void Register(Routes routes);
    }

    /// <summary>
    /// What a handler gets: the request, its JSON body (POST) or query (GET), the caller's session and
    /// the backend state.
    /// </summary>
    public class Call
    {
        public HttpContext Http { get; init; }
        public string Path { get; init; }
        public Backend Backend { get; init; }
        public Session Session { get; set; }

        /// <summary>The POST body as sent, or an empty object for a GET.</summary>
        public JsonObject Body { get; init; }

        public string Query(string name)
        {
            var value = Http.Request.Query[name];
            return value.Count == 0 ? null : value.ToString();
        }

        /// <summary>A payload value: from the JSON body, else from the query string (HttpService puts a GET's payload there).</summary>
        public string Arg(string name)
        {
            var node = Body?[name];
            if (node != null)
            {
                return node is JsonValue value && value.TryGetValue(out string text) ? text : node.ToJsonString();
            }
            return Query(name);
        }

        /// <summary>The Has-Fid header the app sends in its mock configurations: null when absent.</summary>
        public bool? HasFid
        {
            get
            {
                var header = Http.Request.Headers["Has-Fid"].ToString();
                return bool.TryParse(header, out var hasFid) ? hasFid : null;
            }
        }

        /// <summary>The caller's store, or null before one is chosen.</summary>
        public JsonObject Store => Backend.Store(Session?.StoreId);

        /// <summary>
        /// The account of the card linked to this device, or null when none is linked or the app says it
        /// holds no card (Has-Fid: False).
        /// </summary>
        public JsonObject Account => HasFid == false ? null : Backend.Account(Session?.CardNumber);
    }

    public class Routes
    {
        private static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private class Route
        {
            public Func<Call, object> Handler;
            public bool NeedsToken;
        }

        private readonly Dictionary<string, Route> _routes = new Dictionary<string, Route>(StringComparer.OrdinalIgnoreCase);
        private readonly Backend _backend;
        private readonly ServerMode _mode;

        public Routes(Backend backend, ServerMode mode)
        {
            _backend = backend;
            _mode = mode;
        }

        public IEnumerable<string> Paths => _routes.Keys.OrderBy(p => p, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registers the handler of "Code/Operation". A handler returns a JsonObject (sent as the flat
        /// envelope, CR 0 added when it sets none), a JsonArray (a bare list), or an IResult sent as it is.
        /// A first-generation call (its body carries CRC) gets the data wrapped as GenericResponseWithCRC.
        /// </summary>
        public void Add(string path, Func<Call, object> handler, bool needsToken = true)
        {
            _routes[path.Trim('/')] = new Route { Handler = handler, NeedsToken = needsToken };
        }

        public void RegisterAreas()
        {
            var areas = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => typeof(IEndpointArea).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .OrderBy(t => t.FullName);
            foreach (var area in areas)
            {
                ((IEndpointArea)Activator.CreateInstance(area)).Register(this);
            }
        }

        public async Task DispatchAsync(HttpContext http, string path)
        {
            path = (path ?? string.Empty).Trim('/');
            var request = http.Request;

            if (!_routes.TryGetValue(path, out var route))
            {
                await WriteAsync(http, path, 404, Envelope.Fail(90, $"Opération inconnue du serveur de remplacement : {path}"));
                return;
            }

            JsonObject body = new JsonObject();
            if (HttpMethods.IsPost(request.Method))
            {
                using var reader = new StreamReader(request.Body);
                var text = await reader.ReadToEndAsync();
                if (!string.IsNullOrWhiteSpace(text))
                {
                    try
                    {
                        body = JsonNode.Parse(text) as JsonObject ?? new JsonObject();
                    }
                    catch (JsonException)
                    {
                        await WriteAsync(http, path, 400, Envelope.Fail(90, "Corps JSON illisible"));
                        return;
                    }
                }
            }

            // A mode set through /admin/mode answers in place of the handler.
            var forced = _mode.Take(path, route.NeedsToken);
            if (forced != null)
            {
                if (forced.Cr == 503)
                {
                    await WriteAsync(http, path, 503, new JsonObject());
                }
                else
                {
                    await WriteAsync(http, path, 200, Envelope.Fail(forced.Cr, forced.Message, forced.Title));
                }
                return;
            }

            var call = new Call { Http = http, Path = path, Backend = _backend, Body = body };
            object result;
            lock (_backend.Lock)
            {
                result = Run(route, call);
                _backend.Save();
            }

            switch (result)
            {
                case IResult direct:
                    Log(http, path, 200, "-");
                    await direct.ExecuteAsync(http);
                    break;
                case JsonObject envelope:
                    if (!envelope.ContainsKey("CR"))
                    {
                        envelope.Insert(0, "CR", 0);
                    }
                    await WriteAsync(http, path, 200, body.ContainsKey("CRC") ? Envelope.WithCrc(envelope, body) : envelope);
                    break;
                case JsonArray list:
                    await WriteAsync(http, path, 200, body.ContainsKey("CRC") ? Envelope.WithCrc(list, body) : list);
                    break;
                default:
                    await WriteAsync(http, path, 200, Envelope.Ok());
                    break;
            }
        }

        private object Run(Route route, Call call)
        {
            if (route.NeedsToken)
            {
                // The token travels in the No-Jeton header, and in the body (JETON) of first-generation calls.
                call.Session = _backend.SessionOfToken(call.Http.Request.Headers["No-Jeton"].ToString())
                    ?? _backend.SessionOfToken(call.Arg("JETON"));
                if (call.Session == null)
                {
                    // Unknown or missing token: the app authenticates again and replays the call.
                    return Envelope.Fail(80, "Jeton invalide");
                }
            }
            try
            {
                return route.Handler(call);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[bill-server] {call.Path}: {e}");
                return Envelope.Fail(90, "Erreur technique du serveur de remplacement");
            }
        }

        private static async Task WriteAsync(HttpContext http, string path, int status, JsonNode json)
        {
            Log(http, path, status, json is JsonObject o && o["CR"] != null ? o["CR"].ToJsonString() : "-");
            http.Response.StatusCode = status;
            http.Response.ContentType = "application/json; charset=utf-8";
            await http.Response.WriteAsync(json.ToJsonString(WriteOptions));
        }

        private static void Log(HttpContext http, string path, int status, string cr)
        {
            Console.WriteLine($"[bill-server] {http.Request.Method} /{path} -> {status} CR {cr}");
        }
    }

    /// <summary>The flat envelope the app's GenericResponse reads: CR, MSGERR, TITRE_ERR beside the data fields.</summary>
    public static class Envelope
    {
        public static JsonObject Ok(JsonObject fields = null)
        {
            var envelope = new JsonObject { ["CR"] = 0 };
            if (fields != null)
            {
                foreach (var field in fields)
                {
                    envelope[field.Key] = field.Value?.DeepClone();
                }
            }
            return envelope;
        }

        /// <summary>
        /// The answer to a first-generation call, whose body (GenericPayload) carries the CRC of the data the
        /// app holds: GenericResponseWithCRC, i.e. CR, CRC of the data and the data under DATA, left out
        /// when the app's CRC is already the current one. A failed answer goes as it is.
        /// </summary>
        public static JsonObject WithCrc(JsonObject envelope, JsonObject payload)
        {
            if ((int?)envelope["CR"] != 0)
            {
                return envelope;
            }
            var data = new JsonObject();
            foreach (var field in envelope.Where(f => f.Key is not ("CR" or "MSGERR" or "TITRE_ERR")).ToList())
            {
                data[field.Key] = field.Value?.DeepClone();
            }
            return WithCrc((JsonNode)data, payload);
        }

        /// <summary>The same for data that is not an object (a list).</summary>
        public static JsonObject WithCrc(JsonNode data, JsonObject payload)
        {
            var crc = Crc(data.ToJsonString());
            var answer = new JsonObject { ["CR"] = 0, ["CRC"] = crc };
            if (payload["CRC"]?.ToJsonString() != crc.ToString())
            {
                answer["DATA"] = data;
            }
            return answer;
        }

        /// <summary>A stable positive checksum of the data (FNV-1a, 31 bits), never 0.</summary>
        private static long Crc(string text)
        {
            uint hash = 2166136261;
            foreach (var b in System.Text.Encoding.UTF8.GetBytes(text))
            {
                hash = (hash ^ b) * 16777619;
            }
            return (hash & 0x7FFFFFFF) | 1;
        }

        public static JsonObject Fail(int cr, string message = null, string title = null)
        {
            var envelope = new JsonObject { ["CR"] = cr };
            if (message != null)
            {
                envelope["MSGERR"] = message;
            }
            if (title != null)
            {
                envelope["TITRE_ERR"] = title;
            }
            return envelope;
        }
    }
}
