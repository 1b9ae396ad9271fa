// Stands in for the chain's backend: a forced answer (CR code or HTTP 503) set by a person through /admin/mode.
using System.Text.Json.Nodes;

namespace Bill.Server.Server
{
    /// <summary>
    /// POST /admin/mode {"cr":80|60|61|63|90|91|100|503, "count":1, "path":"Accueil/Informations", "msg":"...", "title":"..."}
    /// makes the next "count" answers (default 1; 0 = until cleared) carry that CR code, or be an HTTP 503.
    /// Without "path" it applies to the service calls (Code/Operation), not to the authentication nor the
    /// store search list, which it reaches only when "path" names them. DELETE /admin/mode or {"cr":0} clears it.
    /// </summary>
    public class ServerMode
    {
        public class Forced
        {
            public int Cr { get; init; }
            public int Remaining { get; set; }
            public string Path { get; init; }
            public string Message { get; init; }
            public string Title { get; init; }
        }

        private static readonly Dictionary<int, string> DefaultMessages = new Dictionary<int, string>
        {
            [80] = "Jeton invalide",
            [90] = "Une erreur technique est survenue.",
            [91] = "Le service est momentanément indisponible, veuillez réessayer plus tard.",
            [100] = "Le service est en maintenance."
        };

        private readonly object _lock = new object();
        private Forced _current;

        public void Set(JsonObject request)
        {
            var cr = (int?)request?["cr"] ?? 0;
            lock (_lock)
            {
                if (cr == 0)
                {
                    _current = null;
                    return;
                }
                var message = (string)request["msg"];
                _current = new Forced
                {
                    Cr = cr,
                    Remaining = (int?)request["count"] ?? 1,
                    Path = ((string)request["path"])?.Trim('/'),
                    Message = message ?? (DefaultMessages.TryGetValue(cr, out var text) ? text : null),
                    Title = (string)request["title"]
                };
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _current = null;
            }
        }

        public JsonObject Describe()
        {
            lock (_lock)
            {
                if (_current == null)
                {
                    return new JsonObject { ["cr"] = 0 };
                }
                return new JsonObject
                {
                    ["cr"] = _current.Cr,
                    ["count"] = _current.Remaining,
                    ["path"] = _current.Path,
                    ["msg"] = _current.Message,
                    ["title"] = _current.Title
                };
            }
        }

        /// <summary>The forced answer for this call, if any; counts it down.</summary>
        public Forced Take(string path, bool isServiceCall)
        {
            lock (_lock)
            {
                var forced = _current;
                if (forced == null)
                {
                    return null;
                }
                var applies = forced.Path == null ? isServiceCall : string.Equals(forced.Path, path, StringComparison.OrdinalIgnoreCase);
                if (!applies)
                {
                    return null;
                }
                if (forced.Remaining > 0 && --forced.Remaining == 0)
                {
                    _current = null;
                }
                return forced;
            }
        }
    }
}
