/*
 * Describes one offer as the server sends it. This covers its kind and its voucher origin as
 * nested enums, its availability window, display texts, image links, the barcode label and EAN
 * codes, and two flags saying whether it can be added or deactivated. Json.NET maps each property
 * from the French key in its JsonProperty attribute.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Business.Models.Avantages
{
    public class AvantageResponse
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Type")]
        public AvantageType Type { get; set; }

        [JsonProperty("BaOrigine")]
        public BonAchatType BonAchatOrigine { get; set; }

        [JsonProperty("UrlSticker")]
        public string UrlSticker { get; set; }

        [JsonProperty("UrlProduit")]
        public string UrlImageProduit { get; set; }

        [JsonProperty("DateDebutDisponibilite")]
        public DateTime StartDate { get; set; }

        [JsonProperty("DateFinDisponibilite")]
        public DateTime EndDate { get; set; }

        [JsonProperty("Titre")]
        public string Title { get; set; }

        /// <summary>
        /// The amount stays as the text the server sent and is not parsed as a number.
        /// </summary>
        [JsonProperty("Montant")]
        public string BonAchatAmount { get; set; }

        [JsonProperty("CodeSaisie")]
        public string BarcodeLabel { get; set; }

        [JsonProperty("Eans")]
        public List<string> EanList { get; set; }

        [JsonProperty("ConditionsUtilisation")]
        public string ConditionsUtilisation { get; set; }

        [JsonProperty("MentionsLegales")]
        public string MentionsLegales { get; set; }

        [JsonProperty("PerimetreUtilisation")]
        public string PerimetreUtilisation { get; set; }

        [JsonProperty("EstAjoutable")]
        public bool CanBeAdded { get; set; }

        [JsonProperty("EstDechargeable")]
        public bool CanBeDeactivated { get; set; }

        /// <summary>
        /// Several names share one value, so Reduction, REDUCTION and FENMELIN are all 1 and
        /// compare equal. ToString on such a value may give any of its aliases, so compare values
        /// rather than names. No member has the value 6 to 14 or 17.
        /// </summary>
        public enum AvantageType
        {
            FENMELIN = 1,
            Perso = 2,
            ComCaisse = 3,
            Achat = 4,
            ComCaisseSansCoupon = 5,
            // The built offer screens read the server's types under these names: the personal
            // offers (the activable list's personal group), the coupons and till offers (its
            // general group), the purchase vouchers.
            AchatEnLigne = Perso, Service = Perso, Reduction = FENMELIN, REDUCTION = FENMELIN, ThemeMois = ComCaisse,
            CartesCadeaux = ComCaisseSansCoupon, BonAchat = Achat, BonAchatWeko = Achat, BonAchatPapier = Achat,
            BonAchatTexte = Achat, BON_ACHAT = Achat,
            Fidelite = 15, InfopaysEan = 16, ARTICLE = 18
        }

        /// <summary>
        /// As in AvantageType, WEKO and Weko are both 1, so either spelling matches the same
        /// incoming number.
        /// </summary>
        public enum BonAchatType
        {
            Weko = 1,
            Tombola = 2,
            Grattage = 3,
            Default = 4,
            InfopaysManuel = 5,
            // The same origins under the names the built offer items read.
            WEKO = Weko, GRATTAGE = Grattage, TOMBOLA = Tombola, UNDEFINED = Default
        } 
    }
}
