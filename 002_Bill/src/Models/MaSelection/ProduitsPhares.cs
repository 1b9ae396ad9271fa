/*
 * JSON block carrying a title and the ArticlePhare list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.MaSelection
{
    public class ProduitsPhares
    {
        [JsonProperty("Titre")]
        public string Titre { get; set; }

        [JsonProperty("ListeProduitPhare")]
        public List<ArticlePhare> Articles { get; set; }

        /// <summary>
        /// Taken as sent and not derived from Articles, so the flag and the list can disagree.
        /// </summary>
        [JsonProperty("ADuContenu")]
        public bool HasArticles { get; set; }
    }
}
