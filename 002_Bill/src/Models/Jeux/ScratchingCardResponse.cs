/*
 * JSON shape of one scratch card: its number, whether it was already scratched, gain amount,
 * product, expiry date, images and background type.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class ScratchingCardResponse
    {
        /// <summary>
        /// TypeFond arrives as an integer and is mapped by value. Json.NET does not read the
        /// Description strings when deserializing, so they matter only to code that reads them.
        /// </summary>
        public enum CardTypes
        {
            [Description("argent")]
            None =0,

            [Description("cuivre")]  
            Copper = 1,

            [Description("bronze")]  
            Bronze = 2,

            [Description("argent")]  
            Silver = 3,

            [Description("or")]  
            Gold = 4
        }

        [JsonProperty("NoVignette")]
        public string NumberId { get; set; }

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
}
