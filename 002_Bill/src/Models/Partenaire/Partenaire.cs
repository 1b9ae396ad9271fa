/*
 * Partner app or site read from JSON: name, id, type, logo, and site, store and app URLs. Setters
 * are private, so outside code can only read the values, while Json.NET fills them through the
 * JsonProperty attributes. Magasin lists these under APPLICATIONS_PARTENAIRES.
 */
using Newtonsoft.Json;
using System;

namespace Bill.Business.Models.Partenaire
{
    public class Partenaire
    {
        [JsonProperty("LIBELLE")]
        public string Name { get; private set; }

        /// <summary>
        /// Read as a string, unlike the numeric ids in the market models.
        /// </summary>
        [JsonProperty("ID")]
        public string IdAppSite { get; private set; }

        [JsonProperty("TYPE")]
        public string Type { get; private set; }

        [JsonProperty("URL_PHOTO_LOGO")]
        public string LogoImgURL { get; private set; }

        [JsonProperty("URL_SITE")]
        public string SiteURL { get; private set; }

        [JsonProperty("URL_STORE")]
        public string StoreURL { get; private set; }

        [JsonProperty("URL_APP")]
        public string AppURL { get; private set; }
    }
}
