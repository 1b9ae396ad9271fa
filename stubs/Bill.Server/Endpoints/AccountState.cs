// Stands in for the chain's backend: helpers shared by the offer, product, memo, gift card, receipt, appointment,
// after-sales and voucher areas (state per loyalty account, dates relative to today, refusals).
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// A data file of these areas holds "Defaut" (the state every account starts from) and "Comptes"
    /// (card number -> state). An account not listed starts from a copy of "Defaut". The state lives in the
    /// loaded tree, so it changes with the calls and /admin/reset starts again from the file.
    /// Dates in the files may be written relative to today: "{J+3}", "{J-40T17:42}" (day offset, optional time).
    /// </summary>
    public static class AccountState
    {
        private static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private static readonly Regex RelativeDate = new Regex(@"^\{J([+-]\d+)(?:T(\d\d):(\d\d))?\}$");

        /// <summary>The fr-FR culture the app formats and parses its dates and months with.</summary>
        public static readonly CultureInfo French = new CultureInfo("fr-FR");

        /// <summary>Data/{name}.json with its relative dates turned into dates of today's calendar (done once per load).</summary>
        public static JsonNode Data(Call call, string name)
        {
            var data = call.Backend.Data(name);
            if (data is JsonObject root && root["_datesResolved"] == null)
            {
                ResolveDates(root);
                root["_datesResolved"] = true;
            }
            return data;
        }

        /// <summary>The card linked to the caller (null without one, or when the app says it holds none).</summary>
        public static string Card(Call call)
        {
            return call.HasFid == false ? null : call.Session?.CardNumber;
        }

        /// <summary>The state of the caller's account in Data/{name}.json, or null without a linked card.</summary>
        public static JsonObject For(Call call, string name)
        {
            var card = Card(call);
            return card == null ? null : ForCard(call, name, card);
        }

        public static JsonObject ForCard(Call call, string name, string card)
        {
            var data = (JsonObject)Data(call, name);
            if (data["Comptes"] is not JsonObject accounts)
            {
                accounts = new JsonObject();
                data["Comptes"] = accounts;
            }
            if (accounts[card] is not JsonObject state)
            {
                state = (JsonObject)(data["Defaut"]?.DeepClone() ?? new JsonObject());
                accounts[card] = state;
            }
            return state;
        }

        /// <summary>
        /// A refusal the app shows as the server words it: its HttpService takes any non-2xx answer as failed
        /// (IsSuccessful false) and still reads CR, MSGERR and TITRE_ERR from the body.
        /// </summary>
        public static IResult Refuse(int cr, string message, string title = null, int httpStatus = 400)
        {
            var body = Envelope.Fail(cr, message, title);
            Console.WriteLine($"[bill-server] refused CR {cr}: {message}");
            return Results.Text(body.ToJsonString(WriteOptions), "application/json; charset=utf-8", System.Text.Encoding.UTF8, httpStatus);
        }

        /// <summary>The answer to an account call made without a linked card.</summary>
        public static IResult NoCard()
        {
            return Refuse(1, "Aucune carte de fidélité n'est associée à cette application.", "Carte de fidélité");
        }

        /// <summary>A JSON date as the app's Json.NET reads it (local time, no offset).</summary>
        public static string Date(DateTime date) => date.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

        public static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var date)
                || DateTime.TryParse(text, French, DateTimeStyles.AllowWhiteSpaces, out date)
                ? date
                : null;
        }

        public static DateTime? DateOf(JsonNode node)
        {
            return node is JsonValue value && value.TryGetValue(out string text) ? ParseDate(text) : null;
        }

        /// <summary>An amount as the app shows it in its string fields: "12,40 €".</summary>
        public static string Euros(decimal amount) => amount.ToString("0.00", French) + " €";

        private static void ResolveDates(JsonNode node)
        {
            switch (node)
            {
                case JsonObject obj:
                    foreach (var key in obj.Select(p => p.Key).ToList())
                    {
                        var resolved = Resolve(obj[key]);
                        if (resolved != null)
                        {
                            obj[key] = resolved;
                        }
                        else
                        {
                            ResolveDates(obj[key]);
                        }
                    }
                    break;
                case JsonArray array:
                    for (var i = 0; i < array.Count; i++)
                    {
                        var resolved = Resolve(array[i]);
                        if (resolved != null)
                        {
                            array[i] = resolved;
                        }
                        else
                        {
                            ResolveDates(array[i]);
                        }
                    }
                    break;
            }
        }

        private static JsonNode Resolve(JsonNode node)
        {
            if (node is not JsonValue value || !value.TryGetValue(out string text))
            {
                return null;
            }
            var match = RelativeDate.Match(text);
            if (!match.Success)
            {
                return null;
            }
            var date = DateTime.Today.AddDays(int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
            if (match.Groups[2].Success)
            {
                date = date.AddHours(int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture))
                    .AddMinutes(int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture));
            }
            return JsonValue.Create(Date(date));
        }
    }
}
