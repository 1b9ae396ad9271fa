// Stands in for the chain's backend: the loyalty offers (list, activate, deactivate, ids for the home screen) and the banners.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Avantages/Recuperer (AvantagesInfoResponse: BonsActifs, BonsActivables, Banniere), Avantages/Activer and
    /// Avantages/Desactiver (payload {"Id"}), Avantages/IdsBonsActifs (BonsActifs) and Avantages/IdsBonsAActiver
    /// (BonsAActiver), Banniere/Recuperer (PageBanniere -> Bannieres). Hiding an offer is the app's own (its cache).
    /// Data/offers.json.
    /// </summary>
    public class Offers : IEndpointArea
    {
        private const string DataName = "offers";

        public void Register(Routes routes)
        {
            routes.Add("Avantages/Recuperer", List);
            routes.Add("Avantages/Activer", Activate);
            routes.Add("Avantages/Desactiver", Deactivate);
            routes.Add("Avantages/IdsBonsActifs", call => Envelope.Ok(new JsonObject { ["BonsActifs"] = Ids(Split(call).Active) }));
            routes.Add("Avantages/IdsBonsAActiver", call => Envelope.Ok(new JsonObject { ["BonsAActiver"] = Ids(Split(call).Activable) }));
            routes.Add("Banniere/Recuperer", Banners);
        }

        private static object List(Call call)
        {
            var (active, activable) = Split(call);
            var answer = new JsonObject
            {
                ["BonsActifs"] = Clean(active),
                ["BonsActivables"] = Clean(activable)
            };
            var banner = BannersOf(call, "1").FirstOrDefault();
            if (banner != null)
            {
                answer["Banniere"] = banner.DeepClone();
            }
            return Envelope.Ok(answer);
        }

        private static object Activate(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var id = call.Arg("Id");
            var offer = Offer(call, id);
            if (offer == null || !IsOpen(offer) || !IsFor(offer, AccountState.Card(call)))
            {
                return AccountState.Refuse(2, "Cette offre n'est plus disponible.", "Activation impossible");
            }
            if (!((bool?)offer["EstAjoutable"] ?? false))
            {
                return AccountState.Refuse(3, "Cette offre ne peut pas être ajoutée à votre carte.", "Activation impossible");
            }
            var actives = Actives(state);
            if (!actives.Any(a => (string)a == id))
            {
                actives.Add(id);
            }
            return Envelope.Ok();
        }

        private static object Deactivate(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var id = call.Arg("Id");
            var offer = Offer(call, id);
            var actives = Actives(state);
            var entry = actives.FirstOrDefault(a => (string)a == id);
            if (offer == null || entry == null)
            {
                return AccountState.Refuse(2, "Cette offre n'est pas sur votre carte.", "Retrait impossible");
            }
            if (!((bool?)offer["EstDechargeable"] ?? false))
            {
                return AccountState.Refuse(3, "Cette offre ne peut plus être retirée de votre carte.", "Retrait impossible");
            }
            actives.Remove(entry);
            return Envelope.Ok();
        }

        /// <summary>Payload BannerPayload {"PageBanniere": 0 home | 1 offers | 2 catalogues}.</summary>
        private static object Banners(Call call)
        {
            var page = call.Arg("PageBanniere") ?? "0";
            var list = new JsonArray();
            foreach (var banner in BannersOf(call, page))
            {
                list.Add(banner.DeepClone());
            }
            return Envelope.Ok(new JsonObject { ["Bannieres"] = list });
        }

        private static IEnumerable<JsonObject> BannersOf(Call call, string page)
        {
            var banners = AccountState.Data(call, DataName)["Bannieres"]?[page] as JsonArray;
            return banners?.OfType<JsonObject>().Where(b => (AccountState.DateOf(b["DateFin"]) ?? DateTime.MaxValue) >= DateTime.Now)
                ?? Enumerable.Empty<JsonObject>();
        }

        /// <summary>The offers open today for the caller's card, split in activated and activable ones.</summary>
        private static (List<JsonObject> Active, List<JsonObject> Activable) Split(Call call)
        {
            var card = AccountState.Card(call);
            var state = AccountState.For(call, DataName);
            var activeIds = state == null ? new HashSet<string>() : Actives(state).Select(a => (string)a).ToHashSet();
            var offers = ((JsonArray)AccountState.Data(call, DataName)["Offres"]).OfType<JsonObject>()
                .Where(o => IsOpen(o) && IsFor(o, card))
                .OrderBy(o => AccountState.DateOf(o["DateFinDisponibilite"]))
                .ToList();
            return (offers.Where(o => activeIds.Contains((string)o["Id"])).ToList(),
                    offers.Where(o => !activeIds.Contains((string)o["Id"]) && ((bool?)o["EstAjoutable"] ?? false)).ToList());
        }

        private static JsonArray Ids(IEnumerable<JsonObject> offers)
        {
            return new JsonArray(offers.Select(o => (JsonNode)JsonValue.Create((string)o["Id"])).ToArray());
        }

        /// <summary>The offers as AvantageResponse, without the server's own "Pour".</summary>
        private static JsonArray Clean(IEnumerable<JsonObject> offers)
        {
            var list = new JsonArray();
            foreach (var offer in offers)
            {
                var copy = (JsonObject)offer.DeepClone();
                copy.Remove("Pour");
                list.Add(copy);
            }
            return list;
        }

        private static JsonObject Offer(Call call, string id)
        {
            return ((JsonArray)AccountState.Data(call, DataName)["Offres"]).OfType<JsonObject>().FirstOrDefault(o => (string)o["Id"] == id);
        }

        private static JsonArray Actives(JsonObject state)
        {
            if (state["Actives"] is not JsonArray actives)
            {
                actives = new JsonArray();
                state["Actives"] = actives;
            }
            return actives;
        }

        private static bool IsOpen(JsonObject offer)
        {
            var now = DateTime.Now;
            return (AccountState.DateOf(offer["DateDebutDisponibilite"]) ?? DateTime.MinValue) <= now
                && (AccountState.DateOf(offer["DateFinDisponibilite"])?.AddDays(1) ?? DateTime.MaxValue) > now;
        }

        private static bool IsFor(JsonObject offer, string card)
        {
            return offer["Pour"] is not JsonArray cards || cards.Any(c => (string)c == card);
        }
    }
}
