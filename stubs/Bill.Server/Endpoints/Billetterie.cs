// Stands in for the chain's backend: the ticketing web service's page (the web service Billetterie the app opens).
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Billetterie/Page?magasin=...&amp;carte=...: the ticketing page of Data/billetterie.json, for the store and card the
    /// app puts in the service's URL (*NO_MAGASIN*, *NO_FID*). Opened without the token, as a web view does.
    /// </summary>
    public class Billetterie : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Billetterie/Page", Page, needsToken: false);
        }

        private static object Page(Call call)
        {
            var data = call.Backend.Data("billetterie");
            var french = CultureInfo.GetCultureInfo("fr-FR");
            var store = call.Backend.Store(call.Query("magasin"));
            var card = call.Query("carte");
            var title = WebUtility.HtmlEncode((string)data["Titre"]);
            var html = new StringBuilder($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{title}</title></head><body><h1>{title}</h1>");
            if (store != null)
            {
                html.Append($"<p>{WebUtility.HtmlEncode((string)store["NomMagasin"])}</p>");
            }
            html.Append($"<p>{WebUtility.HtmlEncode((string)data["Texte"])}</p><ul>");
            foreach (var offer in ((JsonArray)data["Offres"]).OfType<JsonObject>())
            {
                var days = (int?)offer["DansJours"];
                var when = days == null ? string.Empty : " - " + DateTime.Now.Date.AddDays(days.Value).ToString("dddd d MMMM yyyy", french);
                html.Append($"<li>{WebUtility.HtmlEncode((string)offer["Titre"])} ({WebUtility.HtmlEncode((string)offer["Lieu"])}){WebUtility.HtmlEncode(when)} : "
                    + $"{((decimal)offer["Prix"]).ToString("0.00", french)} €</li>");
            }
            html.Append("</ul>");
            if (!string.IsNullOrEmpty(card))
            {
                html.Append($"<p>Carte de fidélité {WebUtility.HtmlEncode(card)}</p>");
            }
            html.Append("</body></html>");
            return Results.Content(html.ToString(), "text/html; charset=utf-8");
        }
    }
}
