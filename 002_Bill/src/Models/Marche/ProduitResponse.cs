/*
 * JSON shape of one market product. Many text fields pair DefaultValueHandling.Populate with a
 * DefaultValue of empty string. When the server omits such a field, Json.NET writes empty text
 * instead of leaving null. Fields without that pair, such as ImgURL, Currency, Labels and
 * DiscountImgURL, stay null when absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class ProduitResponse
    {

        public ProduitResponse() { }

        [JsonProperty("LibelleLigne1")]
        public string TextLine1 { get; set; }

        /// <summary>
        /// For example, a product sent without LibelleLigne2 reads back with TextLine2 as empty
        /// text, so a view can bind it without a null check.
        /// </summary>
        [JsonProperty("LibelleLigne2", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string TextLine2 { get; set; }

        [JsonProperty("UrlImage")]
        public string ImgURL { get; set; }

        [JsonProperty("PrixNumerique")]
        public decimal Price { get; set; }

        [JsonProperty("UnitePrix")]
        public string Currency { get; set; }

        /// <summary>
        /// Height and width are shorts, so a value above 32767 makes deserialization fail.
        /// </summary>
        [JsonProperty("HauteurImage")]
        public short ImgHeight { get; set; }

        [JsonProperty("LargeurImage")]
        public short ImgWidth { get; set; }

        /// <summary>
        /// The percentage and the struck price are strings, not numbers, so no arithmetic is done
        /// on them here.
        /// </summary>
        [JsonProperty("Pourcentage", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string PercentDiscount { get; set; }

        [JsonProperty("PrixBarre", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string StrikedPrice { get; set; }

        [JsonProperty("Bandeau", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string SpecialOffer { get; set; }

        [JsonProperty("TypeUnitePrix")]
        public int TypePriceIndex { get; set; }

        /// <summary>
        /// Populate without a DefaultValue attribute falls back to the type's default. An omitted
        /// DateFinValidite therefore gives DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateFinValidite", DefaultValueHandling = DefaultValueHandling.Populate)]
        public DateTime ExpirationDate { get; set; }

        [JsonProperty("TexteValidite", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string TermsForUse { get; set; }

        [JsonProperty("MentionsLegales", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string LegalTerms { get; set; }

        [JsonProperty("MentionSante", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string HealthTerms { get; set; }

        /// <summary>
        /// Origine and OrigineBrut map to two separate properties. Each defaults to empty text when
        /// absent.
        /// </summary>
        [JsonProperty("Origine", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string PlaceofOrigin { get; set; }

        [JsonProperty("OrigineBrut", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("")]
        public string Origin { get; set; }

        [JsonProperty("Labels")]
        public List<LabelResponse> Labels { get; set; }

        [JsonProperty("UrlSticker")]
        public string DiscountImgURL { get; set; }

        [JsonProperty("Id")]
        public int Id { get; set; }
    }
}
