// Stands in for the chain's backend: the device authentication, the store search list and the web pages of the web services.
using System.Net;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// The calls the app makes outside the services list: the authentication (POST, encrypted payload,
    /// answers the referentials plus JETON) and the store search list (GET, PointsDeVente). Neither needs
    /// a token. Web/Page is what the web (IsHtml) services open in the app's web view.
    /// </summary>
    public class Authentication : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add(Settings.AuthenticationPath, Authenticate, needsToken: false);
            routes.Add(Settings.MagasinListPath, MagasinList, needsToken: false);
            routes.Add("Web/Page", WebPage, needsToken: false);
        }

        private static object Authenticate(Call call)
        {
            var payload = PayloadCipher.Open(call.Body, call.Backend.Settings.PayloadKey);
            if (payload == null)
            {
                return Envelope.Fail(90, "Authentification refusée : contenu illisible avec la clé du serveur");
            }

            var mobileId = (string)payload["NoMachine"] ?? call.Query("MobileId");
            // The store asked for; without one, the legacy id the app may send, then the device's last store.
            var storeId = (string)payload["NoMagasin"]
                ?? payload.Where(p => p.Key.Contains("RetroCompat", StringComparison.OrdinalIgnoreCase)).Select(p => (string)p.Value).FirstOrDefault(v => v != null);
            if (storeId != null && call.Backend.Store(storeId) == null)
            {
                return Envelope.Fail(90, $"Magasin inconnu : {storeId}");
            }

            var session = call.Backend.SignIn(mobileId);
            if (storeId != null)
            {
                session.StoreId = storeId;
            }
            call.Session = session;

            var response = Envelope.Ok(Referentials.For(call));
            response["JETON"] = session.Token;
            return response;
        }

        /// <summary>MagasinSearchResultResponse: every store's id, name and address.</summary>
        private static object MagasinList(Call call)
        {
            var list = new JsonArray();
            foreach (var store in call.Backend.Stores.OfType<JsonObject>())
            {
                list.Add(new JsonObject
                {
                    ["IdPdv"] = store["IdPdv"]?.DeepClone(),
                    ["NomMagasin"] = store["NomMagasin"]?.DeepClone(),
                    ["Coordonnees"] = store["Coordonnees"]?.DeepClone()
                });
            }
            return Envelope.Ok(new JsonObject { ["PointsDeVente"] = list });
        }

        private static object WebPage(Call call)
        {
            var service = WebUtility.HtmlEncode(call.Query("service") ?? string.Empty);
            var store = WebUtility.HtmlEncode(call.Query("magasin") ?? string.Empty);
            var card = WebUtility.HtmlEncode(call.Query("carte") ?? string.Empty);
            var html = $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{service}</title></head><body>"
                + $"<h1>{service}</h1><p>Magasin {store}</p><p>Carte {card}</p></body></html>";
            return Results.Content(html, "text/html; charset=utf-8");
        }
    }
}
