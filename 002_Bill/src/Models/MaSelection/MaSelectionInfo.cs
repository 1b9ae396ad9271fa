/*
 * Response of the selection call: the GenericResponse fields plus the promotion articles and the
 * ArticlePhare block, each read from its own JSON object.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.MaSelection
{
    public class MaSelectionInfo : GenericResponse
    {
        [JsonProperty("ARTICLES_PROMO")]
        public ArticlesPromo ArticlesPromo { get; set; }

        [JsonProperty("PRODUITS_PHARES")]
        public ProduitsPhares ProduitsPhares { get; set; }
    }
}
