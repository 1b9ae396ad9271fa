/*
 * JSON model of a promotion article, with a second-level category and three order levels used to
 * build group and sub-group keys.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.MaSelection
{
    public class ArticlePromo : MaSelectionArticleBase
    {
        [JsonProperty("CATEGORIE_NIV2")]
        public string CategorieNiv2 { get; set; }

        [JsonProperty("ORDRE_NIV1")]
        public int Order1 { get; set; }

        [JsonProperty("ORDRE_NIV2")]
        public int Order2 { get; set; }

        [JsonProperty("ORDRE_NIV3")]
        public int Order3 { get; set; }

        /// <summary>
        /// Hides the JSON-ignored base property so this type reads LIBELLE_GROUPE_CLE; code holding
        /// a MaSelectionArticleBase reference sees the base one.
        /// </summary>
        [JsonProperty("LIBELLE_GROUPE_CLE")]
        public new string LibelleGroupCle { get; set; }
    }
}
