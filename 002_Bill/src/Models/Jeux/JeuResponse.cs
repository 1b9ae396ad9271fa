/*
 * JSON shape of one game entry, with a game-type enum and a fallback rule for its image.
 */
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class JeuResponse
    {
        /// <summary>
        /// CodeJeu arrives as an integer and is mapped by value, so these numbers must stay aligned
        /// with the server's codes. There is no member for 3, and any unlisted integer reaches the
        /// default branch of LocalImageFromType.
        /// </summary>
        public enum JeuType : int
        {
            Tombola = 0,
            Grattage = 1,
            Weko = 2,
            LuckyCart = 4,
            ParcourGagnant = 5,
            Vignettage = 6,
            JeuRentree = 7,
            Dolmen = 8,
            Standard = 9,
        }

        [JsonProperty("CodeJeu")]
        public JeuType Type { get; set; }

        [JsonProperty("RedirectUrl")]
        public string NationalAccessUrl { get; set; }

        [JsonProperty("ImageUrl")]
        public string NationalImageUrl { get; set; }

        [JsonProperty("Libelle")]
        public string Label { get; set; }

        [JsonProperty("Titre")]
        public string NationalTitle { get; set; }

        [JsonProperty("LibelleStat")]
        public string FirebaseKey { get; set; }

        [JsonProperty("CodeServiceStat")]
        public string InternStatKey { get; set; }

        /// <summary>
        /// Maps the first three types to bundled image names. Every other type, including unlisted
        /// codes, returns NationalImageUrl, which may be null.
        /// </summary>
        public string LocalImageFromType
        {
            get  {
                switch (Type)
                {
                    case JeuType.Tombola:
                        return "jeux_general_tombola";
                    case JeuType.Grattage:
                        return "jeux_general_grattage";
                    case JeuType.Weko:
                        return "jeux_general_weko";
                    case JeuType.LuckyCart:
                    case JeuType.ParcourGagnant:
                    case JeuType.Vignettage:
                    case JeuType.JeuRentree:
                    case JeuType.Dolmen:
                    case JeuType.Standard:
                    default:
                        return NationalImageUrl;
                }
            }
        }
    }
}
