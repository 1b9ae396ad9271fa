// Stands in for the chain's backend: the first-generation coupon, purchase voucher and partner calls (my vouchers, add to
// card, all purchase vouchers, partner links).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// First-generation calls (POST, GenericPayload with JETON and CRC; the list answers go as GenericResponseWithCRC):
    /// Bons/Recuperer (BONS: coupons (TYPE BR, FENMELIN_INTERNET or FENMELIN_CAISSE), TEXTE_FIN_VALIDITE,
    /// TEXTE_FIN_DISPONIBILITE), Bons/AjouterBonReduction and Bons/AjouterBonFenmelin (payload {Id, JETON,
    /// IxneliaOffreId} -> {CR, DATA {DATE_FIN_VALIDITE}}), BonsAchat/RecupererTousLesBonsAchat (DATA {BONS_ACHAT,
    /// CONDITIONS_GENERALES}) and Partenaire/Recuperer (DATA: list of ListePartenaires). Coupons and purchase vouchers are the
    /// offers of Data/offers.json (types 1-3, 5 and type 4), so adding a coupon to the card activates the same offer the
    /// offers screen shows. The app's coupon and voucher models are not in the code: the field names are this server's.
    /// </summary>
    public class Vouchers : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Bons/Recuperer", Coupons);
            routes.Add("Bons/AjouterBonReduction", AddCoupon);
            routes.Add("Bons/AjouterBonFenmelin", AddCoupon);
            routes.Add("BonsAchat/RecupererTousLesBonsAchat", PurchaseVouchers);
            routes.Add("Partenaire/Recuperer", call => AccountState.Data(call, "partners")["Partenaires"].DeepClone());
        }

        private static IEnumerable<JsonObject> Offers(Call call)
        {
            var card = AccountState.Card(call);
            return ((JsonArray)AccountState.Data(call, "offers")["Offres"]).OfType<JsonObject>()
                .Where(o => o["Pour"] is not JsonArray cards || cards.Any(c => (string)c == card));
        }

        private static HashSet<string> Actives(Call call)
        {
            var state = AccountState.For(call, "offers");
            return (state?["Actives"] as JsonArray)?.Select(a => (string)a).ToHashSet() ?? new HashSet<string>();
        }

        private static object Coupons(Call call)
        {
            var actives = Actives(call);
            var list = new JsonArray();
            foreach (var offer in Offers(call).Where(o => (int?)o["Type"] != 4))
            {
                var id = (string)offer["Id"];
                var coupon = new JsonObject
                {
                    ["ID_BON"] = id,
                    ["ID_OFFRE_IXNELIA"] = id,
                    ["TYPE"] = (int?)offer["Type"] switch { 1 => "FENMELIN_INTERNET", 2 => "FENMELIN_CAISSE", _ => "BR" },
                    ["TITRE"] = offer["Titre"]?.DeepClone(),
                    ["REDUCTION"] = offer["Montant"]?.DeepClone(),
                    ["DESCRIPTION"] = offer["ConditionsUtilisation"]?.DeepClone(),
                    ["MENTIONS_LEGALES"] = offer["MentionsLegales"]?.DeepClone(),
                    ["PERIMETRE"] = offer["PerimetreUtilisation"]?.DeepClone(),
                    ["URL_PHOTO"] = offer["UrlProduit"]?.DeepClone(),
                    ["URL_STICKER"] = offer["UrlSticker"]?.DeepClone(),
                    ["EAN"] = (offer["Eans"] as JsonArray)?.Select(e => (string)e).FirstOrDefault(),
                    ["EANS"] = offer["Eans"]?.DeepClone() ?? new JsonArray(),
                    ["MAGASIN"] = offer["PerimetreUtilisation"]?.DeepClone(),
                    ["EST_TEL"] = (int?)offer["Type"] is 3 or 5,
                    ["DATE_DEBUT"] = offer["DateDebutDisponibilite"]?.DeepClone(),
                    ["DATE_FIN_ACTIVATION"] = offer["DateFinDisponibilite"]?.DeepClone(),
                    ["SUR_CARTE"] = actives.Contains(id)
                };
                AddPrices(call, offer, coupon);
                list.Add(coupon);
            }
            return Envelope.Ok(new JsonObject
            {
                ["BONS"] = list,
                ["TEXTE_FIN_VALIDITE"] = "Valable jusqu'au {0}",
                ["TEXTE_FIN_DISPONIBILITE"] = "À ajouter avant le {0}"
            });
        }

        /// <summary>
        /// PRIX_ORIGINE ("1,49 €") and PRIX_APRES_REDUCTION (1.04) when the coupon covers a product of the file and its amount is a
        /// percentage ("30 %") or euros ("2,00 €").
        /// </summary>
        private static void AddPrices(Call call, JsonObject offer, JsonObject coupon)
        {
            var ean = (string)coupon["EAN"];
            var product = ean == null ? null : Product.ByEan(call, ean);
            var price = (decimal?)product?["Prix"];
            var amount = ((string)offer["Montant"] ?? string.Empty).Replace("€", string.Empty).Replace("%", string.Empty).Trim();
            if (price == null || !decimal.TryParse(amount, System.Globalization.NumberStyles.Number, AccountState.French, out var value))
            {
                return;
            }
            var after = ((string)offer["Montant"]).Contains('%') ? price.Value * (1 - value / 100m) : price.Value - value;
            coupon["PRIX_ORIGINE"] = AccountState.Euros(price.Value);
            coupon["PRIX_APRES_REDUCTION"] = Math.Max(0m, Math.Round(after, 2));
        }

        /// <summary>Payload {Id, JETON, IxneliaOffreId}: activates the offer; answers GenericResponse&lt;CouponAddResponse&gt;.</summary>
        private static object AddCoupon(Call call)
        {
            var state = AccountState.For(call, "offers");
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var id = call.Arg("Id") ?? call.Arg("IxneliaOffreId");
            var offer = Offers(call).FirstOrDefault(o => (string)o["Id"] == id && (int?)o["Type"] != 4);
            if (offer == null || (AccountState.DateOf(offer["DateFinDisponibilite"]) ?? DateTime.MaxValue).Date < DateTime.Today)
            {
                return AccountState.Refuse(2, "Ce bon n'est plus disponible.", "Ajout impossible");
            }
            if (state["Actives"] is not JsonArray actives)
            {
                actives = new JsonArray();
                state["Actives"] = actives;
            }
            if (!actives.Any(a => (string)a == id))
            {
                actives.Add(id);
            }
            // The call carries CRC, so the answer's fields go under DATA (Envelope.WithCrc).
            return Envelope.Ok(new JsonObject { ["DATE_FIN_VALIDITE"] = offer["DateFinDisponibilite"]?.DeepClone() });
        }

        /// <summary>The account's purchase vouchers (offers of type 4) with their origin (1 Weko, 2 Tombola, 3 scratch card, 4 other).</summary>
        private static object PurchaseVouchers(Call call)
        {
            if (AccountState.For(call, "offers") == null)
            {
                return AccountState.NoCard();
            }
            var actives = Actives(call);
            var list = new JsonArray();
            foreach (var offer in Offers(call).Where(o => (int?)o["Type"] == 4 && actives.Contains((string)o["Id"])))
            {
                list.Add(new JsonObject
                {
                    ["ID_BON"] = offer["Id"]?.DeepClone(),
                    ["LIBELLE"] = offer["Titre"]?.DeepClone(),
                    ["MONTANT"] = offer["Montant"]?.DeepClone(),
                    ["ORIGINE"] = offer["BaOrigine"]?.DeepClone() ?? 4,
                    ["EAN"] = offer["CodeSaisie"]?.DeepClone(),
                    ["CODE_BARRE"] = offer["CodeSaisie"]?.DeepClone(),
                    ["DATE_DEBUT"] = offer["DateDebutDisponibilite"]?.DeepClone(),
                    ["DATE_FIN"] = offer["DateFinDisponibilite"]?.DeepClone(),
                    ["CONDITIONS"] = offer["ConditionsUtilisation"]?.DeepClone(),
                    ["ACCESSIBLE"] = (AccountState.DateOf(offer["DateDebutDisponibilite"]) ?? DateTime.MinValue) <= DateTime.Now
                });
            }
            return Envelope.Ok(new JsonObject
            {
                ["BONS_ACHAT"] = list,
                ["CONDITIONS_GENERALES"] = AccountState.Data(call, "partners")["ConditionsBonsAchat"]?.DeepClone()
            });
        }
    }
}
