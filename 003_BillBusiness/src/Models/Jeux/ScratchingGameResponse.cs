/*
 * Deserialization models for scratch-card games. ScratchingResponse wraps a list of games, each
 * game holds its rules data and a list of cards, and each card has a gain, an expiry date and a
 * background type. PictureUrl on a game is derived from its first card's provider logo, so it
 * depends on the order of the Vignettes list.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bill.Business.Models.Jeux
{
    public class ScratchingCardResponse
    {
        /// <summary>
        /// No explicit values, so JSON integers map by position: 0 is None and 3 is Silver. None
        /// carries the same description text as Silver.
        /// </summary>
        public enum CardTypes
        {
            [Description("argent")]
            None,
            [Description("cuivre")]
            Copper,
            [Description("bronze")]
            Bronze,
            [Description("argent")]
            Silver,
            [Description("or")]
            Gold
        }

        [JsonProperty("NoVignette")]
        public string NumberId { get; set; }
        /// <summary>
        /// EstGrattee tells whether the card has already been scratched.
        /// </summary>
        [JsonProperty("EstGrattee")]
        public bool Played { get; set; }
        [JsonProperty("MontantGain")]
        public decimal Gain { get; set; }
        [JsonProperty("LibelleProduit")]
        public string ProductName { get; set; }
        [JsonProperty("DateLimite")]
        public DateTime ExpirationDate { get; set; }
        [JsonProperty("UrlVisuel")]
        public string ProductImageUrl { get; set; }
        [JsonProperty("UrlLogoFournisseur")]
        public string ProviderImageUrl { get; set; }
        [JsonProperty("TypeFond")]
        public CardTypes CardType { get; set; }
    }

    public class ScratchingGameResponse
    {
        [JsonProperty("LibelleJeu")]
        public string Name { get; set; }
        [JsonProperty("IdJeu")]
        public string Id { get; set; }
        [JsonProperty("IdReglement")]
        public int IdRegulation { get; set; }
        [JsonProperty("FormatReglement")]
        public string RegulationFormat { get; set; }
        [JsonProperty("GainMax")]
        public decimal GainMax { get; set; }
        [JsonProperty("Vignettes")]
        public List<ScratchingCardResponse> CardList { get; set; }
        [JsonProperty("UrlReglement")]
        public string RegulationUrl { get; set; }
        /// <summary>
        /// Has no setter, so deserialization never fills it. It returns an empty string when the
        /// card list is null or empty. Otherwise it returns the first card's provider logo, even
        /// when that value is null.
        /// </summary>
        public string PictureUrl
        {
            get
            {
                if(CardList != null && CardList.Any())
                    return CardList.First().ProviderImageUrl;

                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Only this wrapper derives from GenericResponse; the game and card types do not.
    /// </summary>
    public class ScratchingResponse : GenericResponse
    {
        [JsonProperty("JeuGrattages")]
        public List<ScratchingGameResponse> ScratchingGameList { get; set; }
    }
}
