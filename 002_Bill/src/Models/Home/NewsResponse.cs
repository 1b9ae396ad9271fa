/*
 * JSON shape of one news entry, with French field names mapped to English properties.
 * NewsItemViewModel copies each of them.
 */
using Newtonsoft.Json;

namespace Bill.Models.Home
{
    public class NewsResponse
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [JsonProperty("Titre")]
        public string Title { get; set; }

        [JsonProperty("UrlImage")]
        public string UrlImage { get; set; }

        [JsonProperty("Texte")]
        public string Text { get; set; }

        [JsonProperty("UrlNavigation")]
        public string UrlNavigation { get; set; }
    }
}
