using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    /// <summary>
    /// One scratch game with its rules and the user's cards.
    /// </summary>
    public class ScratchingGameResponse
    {
        [JsonProperty("LibelleJeu")]
        public string Name { get; set; }

        [JsonProperty("IdJeu")]
        public string Id { get; set; }

        [JsonProperty("IdReglement")]
        public int IdRule { get; set; }

        [JsonProperty("FormatReglement")]
        public string RuleFormat { get; set; }

        [JsonProperty("GainMax")]
        public decimal GainMax { get; set; }

        [JsonProperty("Vignettes")]
        public List<ScratchingCardResponse> CardList { get; set; }

        [JsonProperty("UrlReglement")]
        public string RuleUrl { get; set; }

        /// <summary>
        /// Takes the first card's provider logo, or an empty string when there are no cards or
        /// no card list.
        /// </summary>
        public string PictureUrl =>
            CardList != null && CardList.Any() ? CardList.First().ProviderImageUrl : string.Empty;
    }
}
