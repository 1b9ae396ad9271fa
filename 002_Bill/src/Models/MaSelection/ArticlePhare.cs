/*
 * JSON model of one article in the PRODUITS_PHARES list, extending the shared article fields.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.MaSelection
{
    public class ArticlePhare : MaSelectionArticleBase
    {
        /// <summary>
        /// Also the sub-group key for this article in SousGroupBase.GetSousGroupKey.
        /// </summary>
        [JsonProperty("iIdPhoto")]
        public int IdPhoto { get; set; }

        [JsonProperty("DESCRIPTION")]
        public string Description { get; set; }
    }
}
