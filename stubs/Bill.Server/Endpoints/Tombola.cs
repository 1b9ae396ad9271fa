// Stands in for the chain's backend: the tombolas (games list, playing tickets, draw state, draw, reveal of the result).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Tombola/ListerJeux (TombolaListResponse: Jeux), Tombola/Jouer (TombolaPlayPayload: BulletinsAJouer, GuidTbl),
    /// Tombola/EstTire (GET IdJeu: TombolaEstTirerResponse), Tombola/DecouvrirJeu (TombolaRevealSignalPayload: IdJeu).
    /// Each card has its own copy of the games of Data/tombola.json; the server draws a game once its DateTirage
    /// has passed. Statut is the app's TombolaState number: 1 in progress with tickets to play, 4 in progress with
    /// none left, 2 drawn and not revealed, 3 revealed and a prize to collect, 5 revealed, 6 drawn without a
    /// played ticket.
    /// </summary>
    public class Tombola : IEndpointArea
    {
        private const string Area = "tombola";

        public void Register(Routes routes)
        {
            routes.Add("Tombola/ListerJeux", ListerJeux);
            routes.Add("Tombola/Jouer", Jouer);
            routes.Add("Tombola/EstTire", EstTire);
            routes.Add("Tombola/DecouvrirJeu", DecouvrirJeu);
        }

        private static object ListerJeux(Call call)
        {
            var list = new JsonArray();
            var state = State(call);
            if (state != null)
            {
                foreach (var game in Templates(call))
                {
                    list.Add(Game(call, game, (JsonObject)state[game["Id"].ToString()]));
                }
            }
            return Envelope.Ok(new JsonObject { ["Jeux"] = list });
        }

        private static object Jouer(Call call)
        {
            var state = State(call);
            if (state == null)
            {
                return GameKit.Refuse(1, "Associez votre carte de fidélité pour jouer.");
            }
            var guid = call.Arg("GuidTbl");
            var template = Templates(call).FirstOrDefault(g => string.Equals((string)g["GuidTbl"], guid, StringComparison.OrdinalIgnoreCase));
            if (template == null)
            {
                return GameKit.Refuse(1, "Cette tombola n'existe pas.");
            }
            var game = (JsonObject)state[template["Id"].ToString()];
            Draw(call, template, game);
            if ((bool)game["Tire"])
            {
                return GameKit.Refuse(2, "Le tirage de cette tombola a déjà eu lieu.");
            }
            var ids = (call.Body["BulletinsAJouer"] as JsonArray)?.Select(id => id?.ToString()).ToList() ?? new List<string>();
            if (ids.Count == 0)
            {
                return GameKit.Refuse(3, "Aucun bulletin à jouer.");
            }
            var tickets = ((JsonArray)game["Bulletins"]).OfType<JsonObject>().ToList();
            foreach (var id in ids)
            {
                var ticket = tickets.FirstOrDefault(t => (string)t["Id"] == id);
                if (ticket == null || (bool)ticket["EstJoue"])
                {
                    return GameKit.Refuse(3, $"Le bulletin {id} n'est pas à jouer.");
                }
            }
            foreach (var ticket in tickets.Where(t => ids.Contains((string)t["Id"])))
            {
                ticket["EstJoue"] = true;
            }
            return Envelope.Ok();
        }

        private static object EstTire(Call call)
        {
            var (template, game, refusal) = Find(call);
            if (refusal != null)
            {
                return refusal;
            }
            Draw(call, template, game);
            return Envelope.Ok(new JsonObject { ["EstTire"] = (bool)game["Tire"] });
        }

        private static object DecouvrirJeu(Call call)
        {
            var (template, game, refusal) = Find(call);
            if (refusal != null)
            {
                return refusal;
            }
            Draw(call, template, game);
            if (!(bool)game["Tire"])
            {
                return GameKit.Refuse(2, "Le tirage n'a pas encore eu lieu.");
            }
            game["Decouvert"] = true;
            return Envelope.Ok();
        }

        private static (JsonObject Template, JsonObject Game, IResult Refusal) Find(Call call)
        {
            var state = State(call);
            if (state == null)
            {
                return (null, null, GameKit.Refuse(1, "Associez votre carte de fidélité pour jouer."));
            }
            var id = call.Arg("IdJeu");
            var template = Templates(call).FirstOrDefault(g => g["Id"].ToString() == id);
            if (template == null)
            {
                return (null, null, GameKit.Refuse(1, "Cette tombola n'existe pas."));
            }
            return (template, (JsonObject)state[id], null);
        }

        private static IEnumerable<JsonObject> Templates(Call call)
        {
            return ((JsonArray)call.Backend.Data(Area)["Jeux"]).OfType<JsonObject>();
        }

        /// <summary>The card's games, made on its first look: draw date, tickets (numbers given by the server), no draw yet.</summary>
        private static JsonObject State(Call call)
        {
            return GameKit.AccountState(call, Area, () =>
            {
                var counters = GameKit.SharedState(call, Area, () => new JsonObject());
                var now = DateTime.Now;
                var state = new JsonObject();
                foreach (var template in Templates(call))
                {
                    var id = template["Id"].ToString();
                    var next = (int?)counters[id] ?? (int)template["Id"] * 1000 + 1;
                    var challenges = ((JsonArray)template["Defis"]).OfType<JsonObject>().ToList();
                    var tickets = new JsonArray();
                    for (var i = 0; i < (int)template["Bulletins"]; i++)
                    {
                        tickets.Add(new JsonObject
                        {
                            ["Id"] = $"{id}-{next}",
                            ["EstJoue"] = i < (int)template["BulletinsJoues"],
                            ["Numero"] = next,
                            ["IdDefi"] = challenges.Count == 0 ? 0 : (int)challenges[i % challenges.Count]["Id"]
                        });
                        next++;
                    }
                    counters[id] = next;
                    state[id] = new JsonObject
                    {
                        ["DateTirage"] = GameKit.Date(now.AddMinutes((double)template["TirageDansMinutes"])),
                        ["Bulletins"] = tickets,
                        ["Tire"] = false,
                        ["Gains"] = new JsonObject(),
                        ["Decouvert"] = false
                    };
                }
                return state;
            });
        }

        /// <summary>
        /// The server's draw, once DateTirage has passed: each played ticket wins one of the prizes with the
        /// probability ProbabiliteGain; Gains maps a prize's rank to the winning ticket numbers.
        /// </summary>
        private static void Draw(Call call, JsonObject template, JsonObject game)
        {
            if ((bool)game["Tire"] || DateTime.Now < GameKit.ParseDate(game["DateTirage"]))
            {
                return;
            }
            var probability = (double?)call.Backend.Data(Area)["ProbabiliteGain"] ?? 0.5;
            var prizes = ((JsonArray)template["Lots"]).OfType<JsonObject>().ToList();
            var gains = (JsonObject)game["Gains"];
            foreach (var ticket in ((JsonArray)game["Bulletins"]).OfType<JsonObject>().Where(t => (bool)t["EstJoue"]))
            {
                if (prizes.Count > 0 && Random.Shared.NextDouble() < probability)
                {
                    var rank = prizes[Random.Shared.Next(prizes.Count)]["Rang"].ToString();
                    if (gains[rank] is not JsonArray numbers)
                    {
                        numbers = new JsonArray();
                        gains[rank] = numbers;
                    }
                    numbers.Add((int)ticket["Numero"]);
                }
            }
            game["Tire"] = true;
        }

        /// <summary>TombolaGame as the app reads it, for the card's copy of the game.</summary>
        private static JsonObject Game(Call call, JsonObject template, JsonObject game)
        {
            Draw(call, template, game);
            var drawDate = GameKit.ParseDate(game["DateTirage"]);
            var drawn = (bool)game["Tire"];
            var gains = (JsonObject)game["Gains"];
            var tickets = ((JsonArray)game["Bulletins"]).OfType<JsonObject>().ToList();
            var played = tickets.Count(t => (bool)t["EstJoue"]);
            var hasWon = drawn && gains.Count > 0;
            var mustCollect = false;

            var prizes = new JsonArray();
            foreach (var prize in ((JsonArray)template["Lots"]).OfType<JsonObject>())
            {
                var won = drawn ? gains[prize["Rang"].ToString()] as JsonArray : null;
                var collectable = (int?)prize["ConditionRetrait"] == 1;
                mustCollect |= won != null && collectable;
                prizes.Add(new JsonObject
                {
                    ["Nom"] = prize["Nom"]?.DeepClone(),
                    ["Quantite"] = prize["Quantite"]?.DeepClone(),
                    ["ValeurNumerique"] = prize["ValeurNumerique"]?.DeepClone(),
                    ["Rang"] = prize["Rang"]?.DeepClone(),
                    ["EstGagne"] = won != null,
                    ["EstRetire"] = false,
                    ["DateLimiteRetrait"] = GameKit.Date(drawDate.Date.AddDays((int?)prize["JoursRetrait"] ?? 30)),
                    ["ImageUrl"] = prize["ImageUrl"]?.DeepClone(),
                    ["LogoFournisseurUrl"] = prize["LogoFournisseurUrl"]?.DeepClone(),
                    ["Description"] = prize["Description"]?.DeepClone(),
                    ["MentionsLegales"] = prize["MentionsLegales"]?.DeepClone(),
                    ["ConditionRetrait"] = prize["ConditionRetrait"]?.DeepClone(),
                    ["NumerosGagnants"] = won?.DeepClone() ?? new JsonArray()
                });
            }

            int status;
            if (!drawn)
            {
                status = played < tickets.Count ? 1 : 4;
            }
            else if (played == 0)
            {
                status = 6;
            }
            else if (!(bool)game["Decouvert"])
            {
                status = 2;
            }
            else
            {
                status = hasWon && mustCollect ? 3 : 5;
            }

            return new JsonObject
            {
                ["Id"] = template["Id"]?.DeepClone(),
                ["GuidTbl"] = template["GuidTbl"]?.DeepClone(),
                ["Nom"] = template["Nom"]?.DeepClone(),
                ["IdReglement"] = template["IdReglement"]?.DeepClone(),
                ["UrlReglement"] = GameKit.RulesUrl(call.Backend, (string)template["Nom"], template["IdReglement"].ToString(), (string)template["FormatReglement"]),
                ["FormatReglement"] = template["FormatReglement"]?.DeepClone(),
                ["DateTirage"] = game["DateTirage"]?.DeepClone(),
                ["DateDesactivationAvantage"] = game["DateTirage"]?.DeepClone(),
                ["EstGagnant"] = hasWon,
                ["Statut"] = status,
                ["Lots"] = prizes,
                ["Defis"] = template["Defis"]?.DeepClone(),
                ["Bulletins"] = new JsonArray(tickets.Select(t => (JsonNode)t.DeepClone()).ToArray())
            };
        }
    }
}
