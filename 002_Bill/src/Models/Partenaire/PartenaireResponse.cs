/*
 * Holds one partner as read from JSON: its name, logo, and store, app and site URLs;
 * Newtonsoft.Json fills the private setters through the JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Partenaire
{
    public class PartenaireResponse
    {
        [JsonProperty("Libelle")]
        public string Name { get; private set; }

        [JsonProperty("UrlLogo")]
        public string LogoImgURL { get; private set; }

        [JsonProperty("UrlStore")]
        public string StoreURL { get; private set; }

        [JsonProperty("UrlApp")]
        public string AppURL { get; private set; }

        [JsonProperty("UrlSite")]
        public string SiteURL { get; private set; }
    }
}
