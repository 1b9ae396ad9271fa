/*
 * JSON model of a market product: texts, price, image size, discount, validity, legal and health
 * mentions, origin and labels. Optional texts carry DefaultValue "" with Populate, so a missing
 * key reads as empty rather than null. TypePrice turns the numeric price-unit type into a suffix
 * through a fixed table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class Produit
    {
        /// <summary>
        /// Types 0 and 1 both give no suffix; e.g. TYPE_UNITE_PRIX 2 makes TypePrice "/kg". Built
        /// for each instance.
        /// </summary>
        private readonly Dictionary<int, string> TypePriceDictionary = new Dictionary<int, string>()
        {
            { 0, string.Empty },
            { 1, string.Empty },
            { 2, "/kg" },
            { 3, "/L" },
            { 4, "l'unité" },
            { 5, "la pièce" },
        };

        public Produit() { }

        [JsonProperty("LIBELLE_LIGNE_1")]
        public string Text1 { get; set; }

        /// <summary>
        /// Populate writes the DefaultValue only when the key is missing; an explicit null still
        /// gives null.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty("LIBELLE_LIGNE_2", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Text2 { get; set; }

        [JsonProperty("URL_IMAGE")]
        public string ImgURL { get; set; }

        [JsonProperty("PRIX_NUMERIQUE")]
        public decimal Price { get; set; }

        [JsonProperty("UNITE_PRIX")]
        public string Currency { get; set; }

        /// <summary>
        /// A short, so sizes above 32767 cannot be held.
        /// </summary>
        [JsonProperty("HAUTEUR_IMAGE")]
        public short ImgHeight { get; set; }

        [JsonProperty("LARGEUR_IMAGE")]
        public short ImgWidth { get; set; }

        [DefaultValue("")]
        [JsonProperty("POURCENTAGE", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string PercentDiscount { get; set; }

        [DefaultValue("")]
        [JsonProperty("PRIX_BARRE", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string StrikedPrice { get; set; }

        [DefaultValue("")]
        [JsonProperty("BANDEAU", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string SpecialOffer { get; set; }

        [JsonProperty("TYPE_UNITE_PRIX")]
        public int TypePriceIndex { get; set; }

        /// <summary>
        /// An index outside 0 to 5 throws KeyNotFoundException when this is read, not while
        /// parsing.
        /// </summary>
        public string TypePrice { get => TypePriceDictionary[TypePriceIndex]; }

        /// <summary>
        /// With Populate and no DefaultValue, a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("DATE_FIN_VALIDITE", DefaultValueHandling = DefaultValueHandling.Populate)]
        public DateTime ExpirationDate { get; set; }

        [DefaultValue("")]
        [JsonProperty("TEXTE_VALIDITE", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string TermsForUse { get; set; }

        [DefaultValue("")]
        [JsonProperty("MENTIONS_LEGALES", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string LegalTerms { get; set; }

        [DefaultValue("")]
        [JsonProperty("MENTION_SANTE", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string HealthTerms { get; set; }

        [DefaultValue("")]
        [JsonProperty("ORIGINE", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string PlaceofOrigin { get; set; }

        /// <summary>
        /// Read from ORIGINE_BRUT, apart from the ORIGINE text in PlaceofOrigin.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty("ORIGINE_BRUT", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Origin { get; set; }

        [JsonProperty("LABELS")]
        public List<Label> Labels { get; set; }

        [JsonProperty("URL_STICKER")]
        public string DiscountImgURL { get; set; }

        [JsonProperty("ID_PRODUIT")]
        public int ProductUniqueId { get; set; }

        /// <summary>
        /// No JsonProperty, so only a JSON key matching the property name, case-insensitively,
        /// would fill this or CategoryIcon.
        /// </summary>
        public string Category { get; set; }
        public string CategoryIcon { get; set; }
    }
}
