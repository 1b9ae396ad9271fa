/*
 * JSON model of a product label: id, name, description and logo URL, listed in Produit.Labels.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class Label
    {
        [JsonProperty("ID_LABEL")]
        public int LabelId { get; set; }

        [JsonProperty("LIBELLE")]
        public string LabelName { get; set; }

        [JsonProperty("DESCRIPTION")]
        public string LabelText { get; set; }

        [JsonProperty("URL_LOGO")]
        public string ImgURL { get; set; }
    }
}
