/*
 * Maps one tombola challenge and turns its completion counter into display text, a star image name
 * and two background image names.
 */
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class Challenge
    {
        #region Properties

        [JsonProperty("ID")]
        public int Id { get; set; }

        [JsonProperty("TITRE")]
        public string Title { get; set; }

        [JsonProperty("SOUS_TITRE")]
        public string SubTitle { get; set; }

        [JsonProperty("DESCRIPTION")]
        public string Description { get; set; }

        [JsonProperty("COMPTEUR_REALISES")]
        public int CompteurRealises { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore skips a JSON null, so CompteurMax then stays 0.
        /// </summary>
        [JsonProperty("COMPTEUR_MAX", NullValueHandling = NullValueHandling.Ignore)]
        public int CompteurMax { get; set; }

        public string DescriptionCount => CompteurRealises.ToString();

        public bool IsDone => CompteurRealises > 0;

        /// <summary>
        /// Stricter than IsDone. A counter of 1 gives the full star but the inactive backgrounds;
        /// only 2 or more switches the backgrounds to active.
        /// </summary>
        public bool IsMultipleSuccess => CompteurRealises > 1;

        public string StarImage => IsDone ? "tombola_etoile_pleine" : "tombola_etoile_vide";

        public string HeadCellBackground => IsMultipleSuccess ? "tombola_defi_teteActif" : "tombola_defi_tetDesactive";

        public string BodyCellBackground => IsMultipleSuccess ? "tombola_defi_corpsActif" : "tombola_defi_corpDesactive";
        #endregion
    }
}
