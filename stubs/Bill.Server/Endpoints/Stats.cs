// Stands in for the chain's backend: the usage statistics the app sends (screens used, news opened).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Stats/Envoyer (StatisticsPayload: Stats [{CodeStatService, Jour}]) and Stats/EnvoyerActualite
    /// (StatisticsActuPayload: IdActualite, Jour). Both are kept per device (Session.Values "Stats" and
    /// "StatsActualites") and answered with the bare envelope; a news id the home screen never sent is refused.
    /// </summary>
    public class Stats : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Stats/Envoyer", Envoyer);
            routes.Add("Stats/EnvoyerActualite", EnvoyerActualite);
        }

        private static object Envoyer(Call call)
        {
            if (call.Body["Stats"] is not JsonArray stats)
            {
                return Refusal.Of(90, "Stats manquantes");
            }
            var kept = List(call, "Stats");
            foreach (var stat in stats.OfType<JsonObject>().Where(s => s["CodeStatService"] != null))
            {
                kept.Add(stat.DeepClone());
            }
            return Envelope.Ok();
        }

        private static object EnvoyerActualite(Call call)
        {
            var id = call.Arg("IdActualite");
            var known = ((JsonArray)call.Backend.Data("home")["Actus"]).OfType<JsonObject>().Any(a => a["Id"]?.ToJsonString() == id);
            if (!known)
            {
                return Refusal.Of(91, $"Actualité inconnue : {id}");
            }
            List(call, "StatsActualites").Add(new JsonObject { ["IdActualite"] = int.Parse(id), ["Jour"] = call.Arg("Jour") });
            return Envelope.Ok();
        }

        private static JsonArray List(Call call, string name)
        {
            if (call.Session.Values[name] is not JsonArray list)
            {
                list = new JsonArray();
                call.Session.Values[name] = list;
            }
            return list;
        }
    }
}
