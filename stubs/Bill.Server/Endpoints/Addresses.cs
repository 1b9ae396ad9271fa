// Stands in for the address search API that the loyalty card creation calls (GeopostalInputViewModel): GET search/.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// GET {BASE}/search/?q=...&amp;type=housenumber&amp;autocomplete=1[&amp;limit=n]: a GeoJSON FeatureCollection
    /// (GeoPostalResponse: features[].properties) of the addresses of Data/addresses.json whose label holds
    /// every word of q (with autocomplete=1 the last word may be the start of one). Case and accents do not
    /// count. No token: the app calls it as an outside API (GetExternalApi), without the service headers.
    /// </summary>
    public class Addresses : IEndpointArea
    {
        private const int DefaultLimit = 5;

        public void Register(Routes routes)
        {
            routes.Add("search", Search, needsToken: false);
        }

        private static object Search(Call call)
        {
            var words = Words(call.Query("q"));
            if (words.Count == 0)
            {
                return Results.Json(new JsonObject { ["code"] = 400, ["message"] = "q must contain at least one word" }, statusCode: StatusCodes.Status400BadRequest);
            }
            var autocomplete = call.Query("autocomplete") != "0";
            var type = call.Query("type");
            var limit = int.TryParse(call.Query("limit"), out var n) && n > 0 ? n : DefaultLimit;

            var features = new JsonArray();
            foreach (var address in ((JsonArray)call.Backend.Data("addresses")["Adresses"]).OfType<JsonObject>())
            {
                if (type != null && (string)address["type"] != type)
                {
                    continue;
                }
                var labelWords = Words((string)address["label"]);
                var found = words.Select((word, i) => labelWords.Any(w => w == word || (autocomplete && i == words.Count - 1 && w.StartsWith(word, StringComparison.Ordinal)))).All(x => x);
                if (!found)
                {
                    continue;
                }
                features.Add(new JsonObject
                {
                    ["type"] = "Feature",
                    ["properties"] = address.DeepClone()
                });
                if (features.Count == limit)
                {
                    break;
                }
            }

            var collection = new JsonObject
            {
                ["type"] = "FeatureCollection",
                ["query"] = call.Query("q"),
                ["limit"] = limit,
                ["features"] = features
            };
            return Results.Text(collection.ToJsonString(), "application/json; charset=utf-8", Encoding.UTF8);
        }

        /// <summary>The words of a text, lower case and without accents.</summary>
        private static List<string> Words(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new List<string>();
            }
            var plain = new StringBuilder();
            foreach (var c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    plain.Append(char.IsLetterOrDigit(c) ? char.ToLowerInvariant(c) : ' ');
                }
            }
            return plain.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
