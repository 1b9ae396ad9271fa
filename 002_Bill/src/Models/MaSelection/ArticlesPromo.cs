/*
 * Wrapper for the ARTICLES array inside the ARTICLES_PROMO object of the response.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.MaSelection
{
    public class ArticlesPromo
    {
        [JsonProperty("ARTICLES")]
        public List<ArticlePromo> Articles { get; set; }
    }
}
