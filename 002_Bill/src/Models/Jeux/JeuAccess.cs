/*
 * Maps one entry of the games list, with its game code, redirect URL, image URL and labels, and
 * picks the image the entry shows.
 */
using System;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class JeuAccess
    {
        #region Properties

        [JsonProperty(PropertyName = "CODE_JEU")]
        public JeuType Type { get; set; }

        [JsonProperty(PropertyName = "REDIRECT_URL")]
        public string NationalAccessUrl { get; set; }

        [JsonProperty(PropertyName = "IMAGE_URL")]
        public string NationalImageUrl { get; set; }

        [JsonProperty(PropertyName = "LIBELLE")]
        public string Label { get; set; }

        [JsonProperty(PropertyName = "TITRE")]
        public string NationalTitle { get; set; }

        /// <summary>
        /// Tombola, Grattage and Weko get fixed local image names. Every other game type falls back
        /// to the server's IMAGE_URL, which may be null.
        /// </summary>
        public string Image
        {
            get
            {
                switch (Type)
                {
                    case JeuType.Tombola:
                        return "jeux_general_tombola";
                    case JeuType.Grattage:
                        return "jeux_general_grattage";
                    case JeuType.Weko:
                        return "jeux_general_weko";
                    default:
                        return NationalImageUrl;
                }
            }
        }
        #endregion
        /// <summary>
        /// Members take implicit values 0 to 8 in declaration order, so inserting or reordering
        /// them changes how numeric CODE_JEU values map.
        /// </summary>
        public enum JeuType
        {
            Tombola,
            Grattage,
            Weko,
            Generic,
            LuckyCart,
            ParcourGagnant,
            Vignettage,
            JeuRentree,
            Dolmen
        }
    }
}
