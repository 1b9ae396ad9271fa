using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Services
{
    /// <summary>
    /// Represente un élément de type service d'un magasin
    /// </summary>
    public class ListeServicesItem
    {
        /// <summary>
        /// Code du service
        /// </summary>
        [JsonProperty("CodeService")]
        public string Code { get; set; }

        /// <summary>
        /// Url du service
        /// </summary>
        [JsonProperty("UriService")]
        public string Uri { get; set; }

        /// <summary>
        /// Indique si le service est un html à afficher dans un webview (true), ou 
        /// un service web exposant un endpoint REST (false)
        /// </summary>
        [JsonProperty("IsHtml")]
        public bool IsHTML { get; set; }

        /// <summary>
        /// Indique si le service est en maintenance
        /// </summary>
        [JsonProperty("EstEnMaintenance")]
        public bool IsInMaintenance { get; set; }
    }
}
