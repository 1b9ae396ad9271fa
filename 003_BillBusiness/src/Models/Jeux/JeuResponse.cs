/*
 * Deserializes one game entry, mapping JSON fields onto differently named properties, and picks
 * the image to show: a local image name for three game types, otherwise the image URL field. The
 * game type is read from the "CodeJeu" field as a JeuType value.
 */
namespace Bill.Business.Models.Jeux
{
    using Newtonsoft.Json;

    public class JeuResponse
    {
        /// <summary>
        /// Code type du jeu
        /// </summary>
        [JsonProperty("CodeJeu")]
        public JeuType Type { get; set; }

        /// <summary>
        /// L'accès national renverra toujours null ou empty car il s'ouvrira dans le navigateur.
        /// </summary>
        [JsonProperty("RedirectUrl")]
        public string NationalAccessUrl { get; set; }

        /// <summary>
        /// L'image nationale renverra toujours null ou empty car elle proviendra des images locales.
        /// </summary>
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
        /// Tombola, Grattage and Weko map to fixed local image names; every other type returns
        /// NationalImageUrl as it is.
        /// </summary>
        public string LocalImageFromType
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

        public enum JeuType
        {
            Tombola,
            Grattage,
            Weko,
            /// <summary>
            /// The explicit 4 leaves the value 3 unused; later members continue 5, 6 and so on up
            /// to ModeClassementParticipations at 15, so inserting a member above shifts every
            /// later value.
            /// </summary>
            LuckyCarte2 = 4,
            ParcourGagnant,
            Vignettage,
            LuckyCart1,
            Dolmen,
            Standard,
            ParcourBonusPlus,
            Mirabet,
            Reservation,
            ModeTelecommande,
            ModeClassementReservations,
            ModeClassementParticipations
        }
    }
}
