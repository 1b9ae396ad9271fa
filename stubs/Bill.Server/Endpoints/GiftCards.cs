// Stands in for the chain's backend: the gift cards of a loyalty account (list with total, add with PIN check, delete, total).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// CarteCadeau/Recuperer (CarteCadeauListResponse: Soldetotal, CartesCadeau), CarteCadeau/Ajouter (payload {"Hash":
    /// card number + PIN}; refused with HTTP 400 and the CR, MSGERR and TITRE_ERR the app shows), CarteCadeau/Supprimer
    /// (payload {"NoCarte"}) and CarteCadeau/SoldeTotal (TotalValueCarteCadeauResponse: Solde, DateRecuperation);
    /// the first-generation names ListerCarte, AjouterCarte, SupprimerCarte answer the same. Data/giftcards.json.
    /// </summary>
    public class GiftCards : IEndpointArea
    {
        private const string DataName = "giftcards";

        public void Register(Routes routes)
        {
            routes.Add("CarteCadeau/Recuperer", List);
            routes.Add("CarteCadeau/ListerCarte", List);
            routes.Add("CarteCadeau/Ajouter", Add);
            routes.Add("CarteCadeau/AjouterCarte", Add);
            routes.Add("CarteCadeau/Supprimer", Delete);
            routes.Add("CarteCadeau/SupprimerCarte", Delete);
            routes.Add("CarteCadeau/SoldeTotal", Total);
        }

        /// <summary>The 13-digit card number inside a barcode, as the app reads it (characters 5 to 17 of a longer code).</summary>
        private static string NumberOf(string barcode)
        {
            return barcode == null || barcode.Length <= 13 ? barcode : barcode.Substring(5, 13);
        }

        private static IEnumerable<JsonObject> Known(Call call)
        {
            return ((JsonArray)AccountState.Data(call, DataName)["Cartes"]).OfType<JsonObject>();
        }

        private static JsonArray Mine(JsonObject state)
        {
            if (state["Cartes"] is not JsonArray cards)
            {
                cards = new JsonArray();
                state["Cartes"] = cards;
            }
            return cards;
        }

        private static List<JsonObject> Cards(Call call, JsonObject state)
        {
            var mine = Mine(state).Select(c => (string)c).ToList();
            return Known(call).Where(c => mine.Contains((string)c["NumeroCarte"])).ToList();
        }

        /// <summary>The balance still usable: cards not expired.</summary>
        private static decimal Usable(IEnumerable<JsonObject> cards)
        {
            return cards.Where(c => (AccountState.DateOf(c["DateValidite"]) ?? DateTime.MaxValue).Date >= DateTime.Today)
                .Sum(c => (decimal?)c["SoldeRestant"] ?? 0m);
        }

        private static object List(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var cards = Cards(call, state);
            var list = new JsonArray();
            foreach (var card in cards.OrderBy(c => AccountState.DateOf(c["DateValidite"])))
            {
                list.Add(new JsonObject
                {
                    ["SoldeInitial"] = card["SoldeInitial"]?.DeepClone(),
                    ["SoldeRestant"] = card["SoldeRestant"]?.DeepClone(),
                    ["DateValidite"] = card["DateValidite"]?.DeepClone(),
                    ["NumeroCarte"] = card["NumeroCarte"]?.DeepClone()
                });
            }
            return Envelope.Ok(new JsonObject { ["Soldetotal"] = Usable(cards), ["CartesCadeau"] = list });
        }

        private static object Add(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var hash = (call.Arg("Hash") ?? string.Empty).Trim();
            // The card whose full barcode or 13-digit number begins the hash; the 4 characters after it are the PIN.
            JsonObject card = null;
            string pin = null;
            foreach (var known in Known(call))
            {
                var barcode = (string)known["NumeroCarte"];
                foreach (var number in new[] { barcode, NumberOf(barcode) })
                {
                    if (hash.Length == number.Length + 4 && hash.StartsWith(number, StringComparison.Ordinal))
                    {
                        card = known;
                        pin = hash.Substring(number.Length);
                    }
                }
            }
            if (card == null)
            {
                return AccountState.Refuse(2, "Ce numéro ne correspond à aucune carte cadeau. Vérifiez le numéro saisi.", "Carte cadeau inconnue");
            }
            if (pin != (string)card["Pin"])
            {
                return AccountState.Refuse(3, "Le code PIN saisi est incorrect. Vérifiez le code au dos de votre carte cadeau.", "Code PIN incorrect");
            }
            var barcodeOfCard = (string)card["NumeroCarte"];
            var mine = Mine(state);
            if (mine.Any(c => (string)c == barcodeOfCard))
            {
                return AccountState.Refuse(4, "Cette carte cadeau est déjà enregistrée sur votre compte.", "Carte déjà ajoutée");
            }
            if ((AccountState.DateOf(card["DateValidite"]) ?? DateTime.MaxValue).Date < DateTime.Today)
            {
                return AccountState.Refuse(5, "Cette carte cadeau a expiré et ne peut plus être ajoutée.", "Carte expirée");
            }
            mine.Add(barcodeOfCard);
            return Envelope.Ok();
        }

        private static object Delete(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var number = call.Arg("NoCarte");
            var mine = Mine(state);
            var entry = mine.FirstOrDefault(c => (string)c == number || NumberOf((string)c) == number);
            if (entry == null)
            {
                return AccountState.Refuse(2, "Cette carte cadeau n'est pas enregistrée sur votre compte.", "Suppression impossible");
            }
            mine.Remove(entry);
            return Envelope.Ok();
        }

        private static object Total(Call call)
        {
            var state = AccountState.For(call, DataName);
            var total = state == null ? 0m : Usable(Cards(call, state));
            return Envelope.Ok(new JsonObject { ["Solde"] = total, ["DateRecuperation"] = AccountState.Date(DateTime.Now) });
        }
    }
}
