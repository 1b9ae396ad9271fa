/*
 * Maps one scratch card and derives win, loss and play flags plus the names of its two background
 * images, which depend on the card's colour type.
 */
using System;
using System.ComponentModel;
using Bill.Utils.Helpers;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class ScratchingCard
    {
        /// <summary>
        /// The Description values feed the background image names through EnumHelper. None and
        /// Silver carry the same value, so they yield the same images.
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


        [JsonProperty("NO_VIGNETTE")]
        public string NumberId { get; set; }

        [JsonProperty("EST_GRATTEE")]
        public bool Played { get; set; }

        [JsonProperty("MONTANT_GAIN")]
        public string Gain { get; set; }

        [JsonProperty("LIBELLE_PRODUIT")]
        public string ProductName { get; set; }

        [JsonProperty("DATE_LIMITE")]
        public DateTime ExpirationDate { get; set; }

        [JsonProperty("URL_VISUEL")]
        public string ProductImageUrl { get; set; }

        [JsonProperty("URL_LOGO_FOURNISSEUR")]
        public string ProviderImageUrl { get; set; }

        [JsonProperty("LIBELLE")]
        public string Title { get; set; }

        [JsonProperty("GAIN_MAX")]
        public string Gain_max { get; set; }

        public bool IsWinner
        {
            // Only the exact string "0 €" counts as a loss. Any other text, null included, makes
            // IsWinner true and IsLoose false.
            get { return Gain != "0 €"; }
        }

        [JsonProperty("TYPE_FOND")]
        public CardTypes CardType { get; set; }

        /// <summary>
        /// A fixed prefix plus the text EnumHelper returns for CardType.
        /// BackgroundImageAlreadyPlayed uses the same suffix with its own prefix.
        /// </summary>
        public string BackgroundImage => "Grattage_Etiquette_a_gratter_" + EnumHelper.GetDescription(CardType);

        public string BackgroundImageAlreadyPlayed => "Grattage_Etiquette_deja_gratte_" + EnumHelper.GetDescription(CardType);

        public bool IsLoose => !IsWinner;

        public bool IsNotPlayed => !Played;
    }


}
