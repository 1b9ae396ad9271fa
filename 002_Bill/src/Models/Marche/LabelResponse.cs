/*
 * Holds a label's name, description text and logo URL, read from the Libelle, Description and
 * UrlLogo keys.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class LabelResponse
    {
        [JsonProperty("Libelle")]
        public string LabelName { get; set; }

        [JsonProperty("Description")]
        public string LabelText { get; set; }

        [JsonProperty("UrlLogo")]
        public string Logo { get; set; }
    }
}
