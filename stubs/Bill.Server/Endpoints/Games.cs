// Stands in for the chain's backend: the game access (list of games, sticker collection URL) and the games' rules documents.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Accueil/Jeux (JeuAccessResponse: Jeux), Services/RecupererJeux (first generation: the list of JeuAccess,
    /// CODE_JEU ...), Services/RecupererInformationVignettage (VignettageInfo: RedirectUrl), all from Data/jeux.json;
    /// Jeux/Reglement (a rules document, PDF or HTML), which the app downloads
    /// without its token.
    /// </summary>
    public class Games : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Accueil/Jeux", call => Envelope.Ok(new JsonObject { ["Jeux"] = List(call).DeepClone() }));
            routes.Add("Services/RecupererJeux", FirstGenerationList);
            routes.Add("Services/RecupererInformationVignettage", call => Envelope.Ok(new JsonObject
            {
                ["RedirectUrl"] = call.Backend.Data("jeux")["Vignettage"]?["RedirectUrl"]?.DeepClone()
            }));
            routes.Add("Jeux/Reglement", GameKit.Rules, needsToken: false);
        }

        private static JsonArray List(Call call)
        {
            return (JsonArray)call.Backend.Data("jeux")["Jeux"];
        }

        /// <summary>The same games under the first generation's names (JeuAccess).</summary>
        private static object FirstGenerationList(Call call)
        {
            var list = new JsonArray();
            foreach (var game in List(call).OfType<JsonObject>())
            {
                list.Add(new JsonObject
                {
                    ["CODE_JEU"] = game["CodeJeu"]?.DeepClone(),
                    ["REDIRECT_URL"] = game["RedirectUrl"]?.DeepClone(),
                    ["IMAGE_URL"] = game["ImageUrl"]?.DeepClone(),
                    ["LIBELLE"] = game["Libelle"]?.DeepClone(),
                    ["TITRE"] = game["Titre"]?.DeepClone()
                });
            }
            return list;
        }
    }
}
