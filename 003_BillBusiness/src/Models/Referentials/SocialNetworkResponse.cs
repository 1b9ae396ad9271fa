using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    /// <summary>
    /// Reprensente un réseau social que le magasin possède
    /// </summary>
    public class SocialNetworkResponse
    {
        /// <summary>
        /// Type du reseau social (Facebook, twitter, etc)
        /// </summary>
        [JsonProperty("Code")]
        public string Type { get; set; }

        /// <summary>
        /// Identifiant du reseau (URL, etc)
        /// </summary>
        [JsonProperty("Valeur")]
        public string Id { get; set; }
    }
}
