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
    /// from Data/weko.json, and the same under the first generation's service code Loto. The draws are shared by all
    /// cards; each card keeps its grids per draw.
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
            // The first generation's names for the same game (service code Loto, POST with CRC, UPPER_CASE fields).
            routes.Add("Loto/RecupererProchainTirage", call => FirstGeneration(ProchainTirage(call), call));
            routes.Add("Loto/SaisirGrille", call => GameKit.AsIs(SaisirGrille(call)));
            routes.Add("Loto/RecupererHistorique", call => FirstGeneration(Historique(call), call));
            routes.Add("Loto/RecupererDetailHistorique", call => FirstGeneration(DetailHistorique(call), call));
        }

        /// <summary>First generation field names of the weko answers (002 Models/Jeux/Weko*).</summary>
        private static readonly Dictionary<string, string> FirstGenerationNames = new Dictionary<string, string>
        {
            ["DateTirage"] = "DATE_TIRAGE", ["DatePrecedentTirage"] = "DATE_PRECEDENT_TIRAGE", ["MontantPartage"] = "MONTANT_PARTAGE",
            ["TailleGrille"] = "TAILLE_GRILLE", ["NombreNumeroAJouer"] = "NOMBRE_NUMERO_A_JOUER", ["SatutTirageEnCours"] = "STATUT_TIRAGE_EN_COURS",
            ["Grille"] = "GRILLE", ["NumerosJoues"] = "NUMEROS_JOUES", ["JackpotRemporte"] = "JACKPOT_REMPORTE",
            ["JoueurADesGains"] = "JOUEUR_A_DES_GAINS", ["GainJoueurNumerique"] = "GAIN_JOUEUR", ["Numeros"] = "NUMEROS",
            ["IdTirage"] = "ID_TIRAGE", ["Valeur"] = "VALEUR", ["EstMarque"] = "EST_MARQUE", ["NumeroTires"] = "NUMEROS_TIRES",
            ["AJoue"] = "A_JOUE", ["EstGagnant"] = "EST_GAGNANT", ["EstGagnantAuJackpot"] = "EST_GAGNANT_AU_JACKPOT",
            ["GainsAttribues"] = "GAINS_ATTRIBUES", ["GainNumerique"] = "GAIN", ["Resultats"] = "RESULTATS",
            ["NbGagnants"] = "NB_GAGNANTS", ["MontantGain"] = "MONTANT_GAIN", ["NbNumerosGagnants"] = "NB_NUMEROS_GAGNANTS",
            ["ARetirerEnMagasin"] = "A_RETIRER_EN_MAGASIN"
        };

        /// <summary>The first generation's TirageStatus names for StatutTirage.</summary>
        private static readonly Dictionary<string, string> FirstGenerationStatus = new Dictionary<string, string>
        {
            ["EnCours"] = "JeuAccessible", ["JeuMaintenance"] = "JeuInAccessible", ["AucunTirage"] = "PasDeTirage"
        };

        /// <summary>
        /// A second-generation answer under the first generation's names: gains as text (GAIN_JOUEUR, GAIN), the
        /// status name, EST_ENCARTE and EST_JOUABLE; the history as a bare list. Refusals go as they are.
        /// </summary>
        private static object FirstGeneration(object answer, Call call)
        {
            if (answer is not JsonObject envelope)
            {
                return answer;
            }
            if (envelope["WekoHistoriqueTirage"] is JsonArray history)
            {
                return Rename(history);
            }
            var renamed = (JsonObject)Rename(envelope);
            if (renamed["STATUT_TIRAGE_EN_COURS"] is JsonNode status)
            {
                var name = (string)status;
                renamed["STATUT_TIRAGE_EN_COURS"] = FirstGenerationStatus.TryGetValue(name, out var old) ? old : name;
                renamed["EST_ENCARTE"] = call.Account != null;
                if (renamed["GRILLE"] is JsonObject grid)
                {
                    grid["EST_JOUABLE"] = name == "EnCours" && ((JsonArray)grid["NUMEROS_JOUES"]).Count == 0;
                }
            }
            return renamed;
        }

        private static JsonNode Rename(JsonNode node)
        {
            switch (node)
            {
                case JsonObject o:
                    var renamed = new JsonObject();
                    foreach (var field in o)
                    {
                        var name = FirstGenerationNames.TryGetValue(field.Key, out var old) ? old : field.Key;
                        renamed[name] = name is "GAIN_JOUEUR" or "GAIN" ? Euros((decimal)field.Value) : Rename(field.Value);
                    }
                    return renamed;
                case JsonArray a:
                    return new JsonArray(a.Select(Rename).ToArray());
                default:
                    return node?.DeepClone();
            }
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
            var sent = ((call.Body["Numeros"] ?? call.Body["NUMEROS"]) as JsonArray)?.Select(n => n?.ToString()).ToList() ?? new List<string>();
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
            var id = call.Arg("IdTirage") ?? call.Arg("ID_TIRAGE");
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
