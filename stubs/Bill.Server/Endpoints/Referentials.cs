// Stands in for the chain's backend: referentials (services list, store, client) and the server version.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Referentiel/Recuperer, Referentiel/Version, Services/Recuperer and MonCompte/MonCompte; the helpers
    /// also build the referentials that the authentication and the store change answer with.
    /// </summary>
    public class Referentials : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Referentiel/Recuperer", call => Envelope.Ok(For(call)));
            routes.Add("Referentiel/Version", call => Envelope.Ok(new JsonObject { ["Version"] = (string)call.Backend.Data("services")["VersionServeur"] }));
            routes.Add("Services/Recuperer", call => Envelope.Ok(new JsonObject { ["ListeServices"] = Services(call.Backend) }));
            routes.Add("MonCompte/MonCompte", call => Envelope.Ok(Client(call.Account)));
        }

        /// <summary>ReferentialsResponse: ListeServices, Magasin (when one is chosen) and Client (when a card is linked).</summary>
        public static JsonObject For(Call call)
        {
            var referentials = new JsonObject { ["ListeServices"] = Services(call.Backend) };
            var store = call.Store;
            if (store != null)
            {
                referentials["Magasin"] = store.DeepClone();
            }
            referentials["Client"] = Client(call.Account);
            return referentials;
        }

        /// <summary>
        /// Each service of Data/services.json with its base URL on this server: {BASE}/{Code}/ so that
        /// base + operation is /{Code}/{Operation}; a web (IsHtml) service gets the page Web/Page.
        /// </summary>
        public static JsonArray Services(Backend backend)
        {
            var list = new JsonArray();
            foreach (var service in ((JsonArray)backend.Data("services")["Services"]).OfType<JsonObject>())
            {
                var code = (string)service["CodeService"];
                var isHtml = (bool?)service["IsHtml"] ?? false;
                var uri = (string)service["UriService"]
                    ?? (isHtml
                        ? $"{backend.Settings.BaseUrl}/Web/Page?service={code}&magasin=*NO_MAGASIN*&carte=*NO_FID*"
                        : $"{backend.Settings.BaseUrl}/{code}/");
                list.Add(new JsonObject
                {
                    ["CodeService"] = code,
                    ["UriService"] = uri,
                    ["IsHtml"] = isHtml,
                    ["EstEnMaintenance"] = (bool?)service["EstEnMaintenance"] ?? false
                });
            }
            return list;
        }

        /// <summary>ReferentialClient of an account (InfosPerso, SoldeFid, Optins), or null without one.</summary>
        public static JsonObject Client(JsonObject account)
        {
            if (account == null)
            {
                return null;
            }
            return new JsonObject
            {
                ["InfosPerso"] = account["InfosPerso"]?.DeepClone(),
                ["SoldeFid"] = account["SoldeFid"]?.DeepClone(),
                ["Optins"] = account["Optins"]?.DeepClone()
            };
        }
    }
}
