// Stands in for the chain's backend: the weko numbers game (next draw and the card's grid, sending a grid, the draws'
// history and the detail of one draw). The server draws the numbers.
using System.Globalization;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Weko/RecupererProchainTirage (WekoHomeInfo), Weko/SaisirGrille (WekoPayload: Numeros), Weko/RecupererHistorique
    /// (WekoHistoryResponse: WekoHistoriqueTirage) and Weko/RecupererDetailHistorique (GET IdTirage: WekoHistoryDetail),
    /// from Data/weko.json. The draws are shared by all cards; each card keeps its grids per draw.
    /// </summary>
    public class Weko : IEndpointArea
    {
        private const string Area = "weko";

        public void Register(Routes routes)
        {
            routes.Add("Weko/RecupererProchainTirage", ProchainTirage);
            routes.Add("Weko/SaisirGrille", SaisirGrille);
            routes.Add("Weko/RecupererHistorique", Historique);
            routes.Add("Weko/RecupererDetailHistorique", DetailHistorique);
        }

        private static JsonObject Settings(Call call) => (JsonObject)call.Backend.Data(Area);

        private static object ProchainTirage(Call call)
        {
            var draws = Draws(call);
            var settings = Settings(call);
            var next = (JsonObject)draws["Prochain"];
            var last = ((JsonArray)draws["Tirages"]).OfType<JsonObject>().LastOrDefault();
            var grids = Grids(call);
            var info = new JsonObject
            {
                ["DateTirage"] = next["DateTirage"]?.DeepClone(),
                ["DatePrecedentTirage"] = last?["DateTirage"]?.DeepClone(),
                ["MontantPartage"] = settings["MontantPartage"]?.DeepClone(),
                ["TailleGrille"] = settings["TailleGrille"]?.DeepClone(),
                ["NombreNumeroAJouer"] = settings["NombreNumeroAJouer"]?.DeepClone(),
                ["SatutTirageEnCours"] = settings["StatutTirage"]?.DeepClone(),
                ["Grille"] = grids == null ? null : new JsonObject
                {
                    ["NumerosJoues"] = new JsonArray(Numbers(grids[next["IdTirage"].ToString()]).Select(n => (JsonNode)n.ToString(CultureInfo.InvariantCulture)).ToArray())
                }
            };
            return Envelope.Ok(info);
        }

        /// <summary>Refused (HTTP 400, CR and message) unless the draw is open, no grid is played yet and the numbers are NombreNumeroAJouer distinct numbers of the grid.</summary>
        private static object SaisirGrille(Call call)
        {
            var grids = Grids(call);
            if (grids == null)
            {
                return GameKit.Refuse(1, "Associez votre carte de fidélité pour jouer.");
            }
            var settings = Settings(call);
            if ((string)settings["StatutTirage"] != "EnCours")
            {
                return GameKit.Refuse(4, "Le jeu est momentanément indisponible.");
            }
            var next = (JsonObject)Draws(call)["Prochain"];
            var drawId = next["IdTirage"].ToString();
            if (grids[drawId] != null)
            {
                return GameKit.Refuse(3, "Vous avez déjà joué une grille pour ce tirage.");
            }
            var expected = (int)settings["NombreNumeroAJouer"];
            var size = (int)settings["TailleGrille"];
            var sent = (call.Body["Numeros"] as JsonArray)?.Select(n => n?.ToString()).ToList() ?? new List<string>();
            if (sent.Count != expected)
            {
                return GameKit.Refuse(2, $"Choisissez exactement {expected} numéros (vous en avez choisi {sent.Count}).");
            }
            var numbers = new List<int>();
            foreach (var text in sent)
            {
                if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var number) || number < 1 || number > size)
                {
                    return GameKit.Refuse(2, $"Les numéros vont de 1 à {size}.");
                }
                numbers.Add(number);
            }
            if (numbers.Distinct().Count() != numbers.Count)
            {
                return GameKit.Refuse(2, "Chaque numéro ne peut être choisi qu'une fois.");
            }
            grids[drawId] = new JsonArray(numbers.Select(n => (JsonNode)n).ToArray());
            return Envelope.Ok();
        }

        /// <summary>Every past draw, newest first, with the card's right numbers marked and its gain.</summary>
        private static object Historique(Call call)
        {
            var grids = Grids(call);
            var list = new JsonArray();
            foreach (var draw in ((JsonArray)Draws(call)["Tirages"]).OfType<JsonObject>().Reverse())
            {
                var played = Numbers(grids?[draw["IdTirage"].ToString()]);
                var drawn = Numbers(draw["Numeros"]);
                var right = played.Count(drawn.Contains);
                list.Add(new JsonObject
                {
                    ["JackpotRemporte"] = right == drawn.Count && played.Count > 0,
                    ["JoueurADesGains"] = Gain(call, draw, right) > 0,
                    ["GainJoueurNumerique"] = Gain(call, draw, right),
                    ["Numeros"] = Marked(drawn, played),
                    ["DateTirage"] = draw["DateTirage"]?.DeepClone(),
                    ["IdTirage"] = draw["IdTirage"]?.DeepClone()
                });
            }
            return Envelope.Ok(new JsonObject { ["WekoHistoriqueTirage"] = list });
        }

        private static object DetailHistorique(Call call)
        {
            var id = call.Arg("IdTirage");
            var draw = ((JsonArray)Draws(call)["Tirages"]).OfType<JsonObject>().FirstOrDefault(d => d["IdTirage"].ToString() == id);
            if (draw == null)
            {
                return GameKit.Refuse(1, "Ce tirage n'existe pas.");
            }
            var grids = Grids(call);
            var played = Numbers(grids?[id]);
            var drawn = Numbers(draw["Numeros"]);
            var right = played.Count(drawn.Contains);
            var gain = Gain(call, draw, right);
            var inStore = gain > 0 && gain >= ((decimal?)Settings(call)["SeuilRetraitEnMagasin"] ?? decimal.MaxValue);

            var results = new JsonArray();
            var winners = (JsonObject)draw["NbGagnants"];
            foreach (var row in ((JsonArray)Settings(call)["Gains"]).OfType<JsonObject>())
            {
                var count = (int)row["NbNumerosGagnants"];
                results.Add(new JsonObject
                {
                    ["NbGagnants"] = (int?)winners[count.ToString()] ?? 0,
                    ["MontantGain"] = Euros(Gain(call, draw, count)),
                    ["NbNumerosGagnants"] = count
                });
            }

            return Envelope.Ok(new JsonObject
            {
                ["IdTirage"] = draw["IdTirage"]?.DeepClone(),
                ["DateTirage"] = draw["DateTirage"]?.DeepClone(),
                ["NumeroTires"] = Marked(drawn, played),
                ["AJoue"] = played.Count > 0,
                ["NumerosJoues"] = Marked(played, drawn),
                ["EstGagnant"] = gain > 0,
                ["EstGagnantAuJackpot"] = played.Count > 0 && right == drawn.Count,
                ["GainsAttribues"] = gain > 0 && !inStore,
                ["GainNumerique"] = gain,
                ["Resultats"] = results,
                ["ARetirerEnMagasin"] = inStore
            });
        }

        /// <summary>
        /// The draws (Tirages, oldest first) and the next one (Prochain); draws every draw whose date has passed.
        /// Seeded from TiragesPasses on first use, the next draw IntervalleTirageMinutes later.
        /// </summary>
        private static JsonObject Draws(Call call)
        {
            var settings = Settings(call);
            var interval = (double?)settings["IntervalleTirageMinutes"] ?? 10;
            var draws = GameKit.SharedState(call, Area, () =>
            {
                var past = new JsonArray();
                foreach (var seed in ((JsonArray)settings["TiragesPasses"]).OfType<JsonObject>())
                {
                    past.Add(new JsonObject
                    {
                        ["IdTirage"] = seed["IdTirage"]?.DeepClone(),
                        ["DateTirage"] = GameKit.Date(DateTime.Now.Date.AddDays(-(int)seed["IlYaJours"]).AddHours(20)),
                        ["Numeros"] = seed["Numeros"]?.DeepClone(),
                        ["NbGagnants"] = seed["NbGagnants"]?.DeepClone()
                    });
                }
                var lastId = past.OfType<JsonObject>().Select(d => (int)d["IdTirage"]).DefaultIfEmpty(0).Max();
                return new JsonObject
                {
                    ["Tirages"] = past,
                    ["Prochain"] = new JsonObject { ["IdTirage"] = lastId + 1, ["DateTirage"] = GameKit.Date(DateTime.Now.AddMinutes(interval)) }
                };
            });

            var next = (JsonObject)draws["Prochain"];
            while (GameKit.ParseDate(next["DateTirage"]) <= DateTime.Now)
            {
                Draw(call, draws, next);
                var id = (int)next["IdTirage"] + 1;
                var date = GameKit.ParseDate(next["DateTirage"]).AddMinutes(interval);
                next = new JsonObject { ["IdTirage"] = id, ["DateTirage"] = GameKit.Date(date) };
                draws["Prochain"] = next;
            }
            return draws;
        }

        /// <summary>The server's draw: NombreNumeroAJouer distinct numbers; winners are the cards' grids plus the other players it makes up.</summary>
        private static void Draw(Call call, JsonObject draws, JsonObject next)
        {
            var settings = Settings(call);
            var size = (int)settings["TailleGrille"];
            var count = (int)settings["NombreNumeroAJouer"];
            var drawn = Enumerable.Range(1, size).OrderBy(_ => Random.Shared.Next()).Take(count).OrderBy(n => n).ToList();
            var winners = new JsonObject
            {
                [count.ToString()] = 0,
                [(count - 1).ToString()] = Random.Shared.Next(0, 5),
                [(count - 2).ToString()] = Random.Shared.Next(10, 60)
            };
            if (settings["$etatParCarte"] is JsonObject cards)
            {
                foreach (var card in cards.Select(c => c.Value).OfType<JsonObject>())
                {
                    var right = Numbers(card[next["IdTirage"].ToString()]).Count(drawn.Contains);
                    if (winners[right.ToString()] != null)
                    {
                        winners[right.ToString()] = (int)winners[right.ToString()] + 1;
                    }
                }
            }
            ((JsonArray)draws["Tirages"]).Add(new JsonObject
            {
                ["IdTirage"] = next["IdTirage"]?.DeepClone(),
                ["DateTirage"] = next["DateTirage"]?.DeepClone(),
                ["Numeros"] = new JsonArray(drawn.Select(n => (JsonNode)n).ToArray()),
                ["NbGagnants"] = winners
            });
        }

        /// <summary>The card's grids (draw id → numbers), seeded from GrillesPassees; null without a card.</summary>
        private static JsonObject Grids(Call call)
        {
            return GameKit.AccountState(call, Area, () =>
            {
                var card = (string)call.Account["NoCarte"];
                return Settings(call)["GrillesPassees"]?[card]?.DeepClone() as JsonObject ?? new JsonObject();
            });
        }

        private static List<int> Numbers(JsonNode node)
        {
            return (node as JsonArray)?.Select(n => (int)n).ToList() ?? new List<int>();
        }

        private static JsonArray Marked(List<int> numbers, List<int> others)
        {
            return new JsonArray(numbers.Select(n => (JsonNode)new JsonObject { ["Valeur"] = n, ["EstMarque"] = others.Contains(n) }).ToArray());
        }

        /// <summary>What one grid with "right" right numbers gets in a draw (0 below the lowest row of Gains).</summary>
        private static decimal Gain(Call call, JsonObject draw, int right)
        {
            var settings = Settings(call);
            var row = ((JsonArray)settings["Gains"]).OfType<JsonObject>().FirstOrDefault(r => (int)r["NbNumerosGagnants"] == right);
            if (row == null)
            {
                return 0;
            }
            if (row["Montant"] != null)
            {
                return (decimal)row["Montant"];
            }
            var winners = Math.Max(1, (int?)draw["NbGagnants"]?[right.ToString()] ?? 1);
            return Math.Round((decimal)settings["MontantPartage"] / winners, 2);
        }

        private static string Euros(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.GetCultureInfo("fr-FR")) + " €";
        }
    }
}
