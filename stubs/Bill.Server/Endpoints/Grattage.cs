// Stands in for the chain's backend: the scratch-card games (the card's scratch cards, scratching one).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// JeuGrattage/ListerVignettes (ScratchingResponse: JeuGrattages) and JeuGrattage/GratterVignette
    /// (ScratchedCardPayload: NoVignette). Each card has its own scratch cards of the games of Data/grattage.json,
    /// their prizes drawn by the server when it hands them out; scratching one is kept by the server (EstGrattee).
    /// </summary>
    public class Grattage : IEndpointArea
    {
        private const string Area = "grattage";

        public void Register(Routes routes)
        {
            routes.Add("JeuGrattage/ListerVignettes", ListerVignettes);
            routes.Add("JeuGrattage/GratterVignette", GratterVignette);
        }

        private static object ListerVignettes(Call call)
        {
            var games = new JsonArray();
            var state = State(call);
            if (state != null)
            {
                foreach (var template in Templates(call))
                {
                    var id = (string)template["IdJeu"];
                    games.Add(new JsonObject
                    {
                        ["LibelleJeu"] = template["LibelleJeu"]?.DeepClone(),
                        ["IdJeu"] = id,
                        ["IdReglement"] = template["IdReglement"]?.DeepClone(),
                        ["FormatReglement"] = template["FormatReglement"]?.DeepClone(),
                        ["GainMax"] = template["GainMax"]?.DeepClone(),
                        ["Vignettes"] = state[id]?.DeepClone() ?? new JsonArray(),
                        ["UrlReglement"] = GameKit.RulesUrl(call.Backend, (string)template["LibelleJeu"], template["IdReglement"].ToString(), (string)template["FormatReglement"])
                    });
                }
            }
            return Envelope.Ok(new JsonObject { ["JeuGrattages"] = games });
        }

        private static object GratterVignette(Call call)
        {
            var state = State(call);
            if (state == null)
            {
                return GameKit.Refuse(1, "Associez votre carte de fidélité pour jouer.");
            }
            var number = call.Arg("NoVignette");
            var card = state.Select(game => game.Value).OfType<JsonArray>().SelectMany(cards => cards.OfType<JsonObject>())
                .FirstOrDefault(c => (string)c["NoVignette"] == number);
            if (card == null)
            {
                return GameKit.Refuse(1, "Cette carte à gratter n'existe pas.");
            }
            if (!(bool)card["EstGrattee"] && GameKit.ParseDate(card["DateLimite"]) < DateTime.Now)
            {
                return GameKit.Refuse(2, "Cette carte à gratter a expiré.");
            }
            card["EstGrattee"] = true;
            return Envelope.Ok();
        }

        private static IEnumerable<JsonObject> Templates(Call call)
        {
            return ((JsonArray)call.Backend.Data(Area)["Jeux"]).OfType<JsonObject>();
        }

        /// <summary>The card's scratch cards per game (IdJeu → ScratchingCardResponse list), handed out on its first look.</summary>
        private static JsonObject State(Call call)
        {
            return GameKit.AccountState(call, Area, () =>
            {
                var counters = GameKit.SharedState(call, Area, () => new JsonObject());
                var state = new JsonObject();
                foreach (var template in Templates(call))
                {
                    var id = (string)template["IdJeu"];
                    var next = (long?)counters[id] ?? (long)template["PremierNumero"];
                    var prizes = ((JsonArray)template["Lots"]).OfType<JsonObject>().ToList();
                    var expiry = GameKit.Date(DateTime.Now.Date.AddDays((int)template["JoursValidite"]).AddHours(23).AddMinutes(59));
                    var cards = new JsonArray();
                    for (var i = 0; i < (int)template["Vignettes"]; i++)
                    {
                        var prize = Pick(prizes);
                        cards.Add(new JsonObject
                        {
                            ["NoVignette"] = (next++).ToString(),
                            ["EstGrattee"] = i < (int)template["Grattees"],
                            ["MontantGain"] = prize["MontantGain"]?.DeepClone(),
                            ["LibelleProduit"] = prize["LibelleProduit"]?.DeepClone(),
                            ["DateLimite"] = expiry,
                            ["UrlVisuel"] = prize["UrlVisuel"]?.DeepClone(),
                            ["UrlLogoFournisseur"] = prize["UrlLogoFournisseur"]?.DeepClone(),
                            ["TypeFond"] = prize["TypeFond"]?.DeepClone()
                        });
                    }
                    counters[id] = next;
                    state[id] = cards;
                }
                return state;
            });
        }

        /// <summary>The server's draw of a card's prize, weighted by Poids.</summary>
        private static JsonObject Pick(List<JsonObject> prizes)
        {
            var total = prizes.Sum(p => (int?)p["Poids"] ?? 1);
            var roll = Random.Shared.Next(total);
            foreach (var prize in prizes)
            {
                roll -= (int?)prize["Poids"] ?? 1;
                if (roll < 0)
                {
                    return prize;
                }
            }
            return prizes.Last();
        }
    }
}
