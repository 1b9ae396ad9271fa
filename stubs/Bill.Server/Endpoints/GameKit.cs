// Stands in for the chain's backend: what the game areas (games list, tombola, scratch cards, weko, web games) share:
// the per-account game state, the refusal answer, the date format and the rules document.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    public static class GameKit
    {
        private static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>Key under which an area keeps its per-account state inside its own data tree (cleared by /admin/reset).</summary>
        private const string StateKey = "$etatParCarte";

        /// <summary>
        /// The state of the caller's card in the area whose data file is Data/{area}.json, made by
        /// create on first use; null when no card is linked.
        /// </summary>
        public static JsonObject AccountState(Call call, string area, Func<JsonObject> create)
        {
            var card = call.Account == null ? null : (string)call.Account["NoCarte"];
            if (card == null)
            {
                return null;
            }
            var data = (JsonObject)call.Backend.Data(area);
            if (data[StateKey] is not JsonObject states)
            {
                states = new JsonObject();
                data[StateKey] = states;
            }
            if (states[card] is not JsonObject state)
            {
                state = create();
                states[card] = state;
            }
            return state;
        }

        /// <summary>The state the area keeps for all accounts (e.g. the weko draws), made by create on first use.</summary>
        public static JsonObject SharedState(Call call, string area, Func<JsonObject> create)
        {
            var data = (JsonObject)call.Backend.Data(area);
            if (data["$etat"] is not JsonObject state)
            {
                state = create();
                data["$etat"] = state;
            }
            return state;
        }

        /// <summary>
        /// A refused request: the envelope with its CR and message, sent with HTTP 400 so that the app's
        /// HttpService (IsSuccessful = HTTP success) sees it as a failure and reads CR/MSGERR.
        /// </summary>
        public static IResult Refuse(int cr, string message)
        {
            Console.WriteLine($"[bill-server] refused CR {cr}: {message}");
            return Results.Text(Envelope.Fail(cr, message).ToJsonString(WriteOptions), "application/json; charset=utf-8", Encoding.UTF8, StatusCodes.Status400BadRequest);
        }

        /// <summary>
        /// An answer sent as it is, without the DATA wrapping of first-generation calls: for a call whose response
        /// type has no data of that shape (e.g. GenericResponse&lt;string&gt; of a grid sent).
        /// </summary>
        public static object AsIs(object answer)
        {
            return answer is JsonObject envelope
                ? Results.Text(envelope.ToJsonString(WriteOptions), "application/json; charset=utf-8", Encoding.UTF8)
                : answer;
        }

        /// <summary>A date as the app reads it: local time without zone (the app compares it with DateTime.Now).</summary>
        public static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static DateTime ParseDate(JsonNode node)
        {
            return DateTime.ParseExact((string)node, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>The URL of a game's rules on this server: {BASE}/Jeux/Reglement?jeu=...&amp;version=...&amp;format=pdf|html.</summary>
        public static string RulesUrl(Backend backend, string game, string version, string format)
        {
            return $"{backend.Settings.BaseUrl}/Jeux/Reglement?jeu={Uri.EscapeDataString(game)}&version={Uri.EscapeDataString(version)}"
                + $"&format={(format.Contains("pdf", StringComparison.OrdinalIgnoreCase) ? "pdf" : "html")}";
        }

        /// <summary>
        /// The rules document of a game: a one-page PDF (format=pdf) or an HTML page, titled with the game's
        /// name and version, holding the articles of Data/jeux.json (ArticlesReglement).
        /// </summary>
        public static IResult Rules(Call call)
        {
            var game = call.Query("jeu") ?? "Jeu";
            var version = call.Query("version") ?? "1";
            var title = $"Règlement du jeu {game} (version {version})";
            var articles = ((JsonArray)call.Backend.Data("jeux")["ArticlesReglement"]).Select(a => (string)a).ToList();
            if (string.Equals(call.Query("format"), "html", StringComparison.OrdinalIgnoreCase))
            {
                var html = new StringBuilder($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head><body>");
                html.Append($"<h1>{WebUtility.HtmlEncode(title)}</h1>");
                foreach (var article in articles)
                {
                    html.Append($"<p>{WebUtility.HtmlEncode(article)}</p>");
                }
                html.Append("</body></html>");
                return Results.Content(html.ToString(), "text/html; charset=utf-8");
            }
            var lines = new List<string> { title, string.Empty };
            lines.AddRange(articles);
            return Results.File(Pdf(lines), "application/pdf", $"reglement-{game}-{version}.pdf");
        }

        /// <summary>A minimal valid one-page PDF (Helvetica, WinAnsi) showing the lines, long ones wrapped.</summary>
        public static byte[] Pdf(IEnumerable<string> lines)
        {
            var wrapped = new List<string>();
            foreach (var line in lines)
            {
                var rest = line;
                while (rest.Length > 90)
                {
                    var cut = rest.LastIndexOf(' ', 90);
                    cut = cut <= 0 ? 90 : cut;
                    wrapped.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart();
                }
                wrapped.Add(rest);
            }

            var content = new StringBuilder("BT /F1 11 Tf 14 TL 50 790 Td\n");
            foreach (var line in wrapped.Take(52))
            {
                var escaped = line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                content.Append($"({escaped}) Tj T*\n");
            }
            content.Append("ET\n");
            var latin1 = Encoding.Latin1;
            var stream = latin1.GetBytes(content.ToString());

            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                null
            };
            using var pdf = new MemoryStream();
            void Write(string text)
            {
                var bytes = latin1.GetBytes(text);
                pdf.Write(bytes, 0, bytes.Length);
            }
            Write("%PDF-1.4\n");
            var offsets = new List<long>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Position);
                if (objects[i] != null)
                {
                    Write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
                }
                else
                {
                    Write($"{i + 1} 0 obj\n<< /Length {stream.Length} >>\nstream\n");
                    pdf.Write(stream, 0, stream.Length);
                    Write("endstream\nendobj\n");
                }
            }
            var xref = pdf.Position;
            Write($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                Write($"{offset:D10} 00000 n \n");
            }
            Write($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return pdf.ToArray();
        }
    }
}
