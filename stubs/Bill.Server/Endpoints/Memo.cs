// Stands in for the chain's backend: the shopping list's token and the memo site (list synchronisation and suggestions),
// plus the recipes page.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// ListeMemo/Recuperer (MemoToken: Token, UrlSiteMemo = {BASE}/SiteMemo) and the memo site the app posts to
    /// (HttpService.PostExternalApi, no envelope of its own):
    /// SiteMemo/Memo/Synchroniser (ListeMemo -> MemoSyncResult) and SiteMemo/Suggestion/Recuperer
    /// (MemoSuggestionPayload -> MemoSuggestionResult). Status eEtat: 0 done, 2 unknown token, 3 unknown list id,
    /// 4 too many entries. MesRecettes/Page is the recipes page the MesRecettes web service opens.
    /// Data/memo.json, recipes.json.
    /// </summary>
    public class Memo : IEndpointArea
    {
        private const string DataName = "memo";

        public void Register(Routes routes)
        {
            routes.Add("ListeMemo/Recuperer", Token);
            routes.Add("SiteMemo/Memo/Synchroniser", Synchronise, needsToken: false);
            routes.Add("SiteMemo/Suggestion/Recuperer", Suggest, needsToken: false);
            routes.Add("MesRecettes/Page", Recipes, needsToken: false);
        }

        /// <summary>
        /// The memo token names the device (base64url of its MobileId), so it stays valid across a card change and a server
        /// reset; the list it reaches is that of the card the device has linked at the time of the call, else the device's own.
        /// </summary>
        private static object Token(Call call)
        {
            var token = "memo-" + Convert.ToBase64String(Encoding.UTF8.GetBytes(call.Session.MobileId ?? string.Empty))
                .TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return Envelope.Ok(new JsonObject
            {
                ["Token"] = token,
                ["UrlSiteMemo"] = call.Backend.Settings.BaseUrl + "/SiteMemo"
            });
        }

        /// <summary>The owner of the list a memo token reaches, or null when the token is not one this server gave.</summary>
        private static string OwnerOfToken(Call call, string token)
        {
            if (token == null || !token.StartsWith("memo-", StringComparison.Ordinal))
            {
                return null;
            }
            string mobileId;
            try
            {
                var text = token.Substring(5).Replace('-', '+').Replace('_', '/');
                mobileId = Encoding.UTF8.GetString(Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=')));
            }
            catch (FormatException)
            {
                return null;
            }
            return call.Backend.SessionOfDevice(mobileId)?.CardNumber ?? "appareil:" + mobileId;
        }

        private static string Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture);

        private static long Number(JsonNode node)
        {
            if (node is JsonValue value)
            {
                if (value.TryGetValue(out long number))
                {
                    return number;
                }
                if (value.TryGetValue(out string text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    return number;
                }
            }
            return 0;
        }

        private static readonly System.Text.Json.JsonSerializerOptions WriteOptions = new System.Text.Json.JsonSerializerOptions
        {
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>The memo site answers its own JSON, without the backend's envelope (no CR).</summary>
        private static IResult Site(JsonObject answer)
        {
            return Results.Text(answer.ToJsonString(WriteOptions), "application/json; charset=utf-8", Encoding.UTF8);
        }

        /// <summary>An answer the app reads: it needs objCR, objIdMemo and objMemo.lstExp before it looks at the status.</summary>
        private static JsonObject SyncAnswer(int status, JsonObject list)
        {
            var expressions = new JsonArray();
            if (list != null)
            {
                foreach (var expression in ((JsonArray)list["Expressions"]).OfType<JsonObject>().OrderBy(e => Number(e["iOrdre"])))
                {
                    expressions.Add(expression.DeepClone());
                }
            }
            return new JsonObject
            {
                ["objCR"] = new JsonObject { ["eEtat"] = status },
                ["objIdMemo"] = new JsonObject { ["tIdMemoExt"] = (string)list?["Id"], ["dModifSrv"] = (string)list?["DateModif"] },
                ["objMemo"] = new JsonObject
                {
                    ["dModifDateHeure"] = (string)list?["DateModif"],
                    ["tIdMemoExt"] = (string)list?["Id"],
                    ["sNom"] = (string)list?["Nom"],
                    ["lstExp"] = expressions
                }
            };
        }

        /// <summary>
        /// Merges what the app sends into the owner's list. An entry without iIdExp is new (unless the list already holds
        /// the same text); a known entry is taken from the app when the app changed it (its ndModifCli is not "0" and not the
        /// one the server holds), and removed when the app marks it fSupprime. Entries the app does not mention (added elsewhere)
        /// stay. Positions follow the app's iOrdre, the others after them.
        /// </summary>
        private static object Synchronise(Call call)
        {
            var owner = OwnerOfToken(call, call.Arg("sToken"));
            if (owner == null)
            {
                return Site(SyncAnswer(2, null));
            }
            var state = AccountState.ForCard(call, DataName, owner);
            var list = state["Liste"] as JsonObject;
            var sentId = (string)call.Body["objIdMemo"]?["tIdMemoExt"] ?? (string)call.Body["objMemo"]?["tIdMemoExt"];
            if (sentId != null && sentId != (string)list?["Id"])
            {
                return Site(SyncAnswer(3, list));
            }

            var now = Now();
            var working = list == null
                ? new JsonObject { ["Id"] = "MEMO-" + Guid.NewGuid().ToString("N")[..12], ["DateModif"] = now, ["Nom"] = "MonMémo", ["ProchainId"] = 1L, ["Expressions"] = new JsonArray() }
                : (JsonObject)list.DeepClone();
            var name = (string)call.Body["objMemo"]?["sNom"];
            if (!string.IsNullOrEmpty(name))
            {
                working["Nom"] = name;
            }
            var stored = (JsonArray)working["Expressions"];
            var byId = stored.OfType<JsonObject>().ToDictionary(e => Number(e["iIdExp"]));
            var order = new Dictionary<JsonObject, double>();
            foreach (var entry in stored.OfType<JsonObject>())
            {
                order[entry] = 10000 + Number(entry["iOrdre"]);
            }

            var sent = (call.Body["objMemo"]?["lstExp"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
            foreach (var expression in sent)
            {
                var id = expression["iIdExp"] == null ? -1 : Number(expression["iIdExp"]);
                var clientTime = Number(expression["ndModifCli"]);
                var deleted = (bool?)expression["fSupprime"] ?? false;
                // A list sent without its id (a new one, or one sent again after the server lost it) brings every entry as new.
                if (id < 0 || sentId == null)
                {
                    if (deleted)
                    {
                        continue;
                    }
                    var text = ((string)expression["sExpOrig"] ?? string.Empty).Trim();
                    var same = stored.OfType<JsonObject>().FirstOrDefault(e => string.Equals(((string)e["sExpOrig"] ?? string.Empty).Trim(), text, StringComparison.CurrentCultureIgnoreCase));
                    if (same != null)
                    {
                        same["fValide"] = (bool?)expression["fValide"] ?? false;
                        same["dModifSrv"] = now;
                        order[same] = Number(expression["iOrdre"]);
                        continue;
                    }
                    var added = (JsonObject)expression.DeepClone();
                    added["iIdExp"] = Number(working["ProchainId"]);
                    working["ProchainId"] = Number(working["ProchainId"]) + 1;
                    added["dModifSrv"] = now;
                    added["ndModifCli"] = expression["ndModifCli"]?.DeepClone() ?? "0";
                    added["fSupprime"] = false;
                    stored.Add(added);
                    order[added] = Number(expression["iOrdre"]);
                    continue;
                }
                if (!byId.TryGetValue(id, out var current))
                {
                    continue; // removed meanwhile by another device
                }
                // The app sends an entry it did not touch as the copy the server gave it (same ndModifCli); a changed entry
                // carries the time of the app's change.
                var changedByClient = clientTime > 0 && expression["ndModifCli"]?.ToJsonString() != current["ndModifCli"]?.ToJsonString();
                if (deleted)
                {
                    stored.Remove(current);
                    order.Remove(current);
                    continue;
                }
                if (changedByClient)
                {
                    foreach (var field in expression.Where(f => f.Key is not ("iIdExp" or "dModifSrv" or "fSupprime")).ToList())
                    {
                        current[field.Key] = field.Value?.DeepClone();
                    }
                    current["dModifSrv"] = now;
                }
                order[current] = Number(expression["iOrdre"]);
            }

            var limit = (int?)AccountState.Data(call, DataName)["LimiteExpressions"] ?? 100;
            if (stored.Count > limit)
            {
                return Site(SyncAnswer(4, list));
            }

            var ordered = stored.OfType<JsonObject>().OrderBy(e => order.TryGetValue(e, out var o) ? o : double.MaxValue).ThenBy(e => Number(e["iIdExp"])).ToList();
            stored.Clear();
            var position = 0L;
            foreach (var entry in ordered)
            {
                entry["iOrdre"] = position++;
                stored.Add(entry);
            }
            working["DateModif"] = now;
            state["Liste"] = working;
            return Site(SyncAnswer(0, working));
        }

        /// <summary>Up to 10 suggestions: product names and common expressions starting with, then containing, the text.</summary>
        private static object Suggest(Call call)
        {
            if (OwnerOfToken(call, call.Arg("sToken")) == null)
            {
                return Site(new JsonObject { ["objCR"] = new JsonObject { ["eEtat"] = 2 }, ["objExpSug"] = new JsonArray() });
            }
            var wanted = Plain(call.Arg("sExp"));
            var candidates = Product.All(call).Select(p => (string)p["Designation"])
                .Concat(((JsonArray)AccountState.Data(call, "products")["Expressions"]).Select(e => (string)e))
                .Where(c => c != null)
                .Distinct(StringComparer.CurrentCultureIgnoreCase)
                .ToList();
            var found = wanted.Length == 0
                ? new List<string>()
                : candidates.Where(c => Plain(c).StartsWith(wanted, StringComparison.Ordinal))
                    .OrderBy(c => c.Length)
                    .Concat(candidates.Where(c => !Plain(c).StartsWith(wanted, StringComparison.Ordinal) && Plain(c).Contains(wanted, StringComparison.Ordinal)))
                    .Take(10)
                    .ToList();
            var list = new JsonArray();
            foreach (var suggestion in found)
            {
                list.Add(new JsonObject { ["sExp"] = suggestion });
            }
            return Site(new JsonObject { ["objCR"] = new JsonObject { ["eEtat"] = 0 }, ["objExpSug"] = list });
        }

        /// <summary>Lower case without accents, for matching.</summary>
        private static string Plain(string text)
        {
            var decomposed = (text ?? string.Empty).Trim().ToLowerInvariant().Normalize(NormalizationForm.FormD);
            return new string(decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Replace("œ", "oe");
        }

        /// <summary>The recipes page: each recipe with its ingredients (Data/recipes.json).</summary>
        private static object Recipes(Call call)
        {
            var html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Mes recettes</title></head><body><h1>Mes recettes</h1>");
            foreach (var recipe in ((JsonArray)call.Backend.Data("recipes")["Recettes"]).OfType<JsonObject>())
            {
                html.Append("<section><h2>").Append(WebUtility.HtmlEncode((string)recipe["Titre"])).Append("</h2><p>")
                    .Append(WebUtility.HtmlEncode((string)recipe["Temps"])).Append("</p><ul>");
                foreach (var ingredient in ((JsonArray)recipe["Ingredients"]).Select(i => (string)i))
                {
                    html.Append("<li>").Append(WebUtility.HtmlEncode(ingredient)).Append("</li>");
                }
                html.Append("</ul><p>").Append(WebUtility.HtmlEncode((string)recipe["Preparation"])).Append("</p></section>");
            }
            html.Append("</body></html>");
            return Results.Content(html.ToString(), "text/html; charset=utf-8");
        }
    }
}
