/*
 * Adds the terms-of-use URL, the feedback URL and the key/value settings list found under
 * Parametres to the common GenericResponse fields.
 */
using System.Collections.Generic;

using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Business.Models.Preferences
{
    public class PreferenceKeyValueListResponse : GenericResponse
    {
        [JsonProperty("UrlCGU")]
        public string CGUUrl { get; set; }

        [JsonProperty("UrlDonnerAvis")]
        public string AlloTormeliaURL { get; set; }

        /// <summary>
        /// Stays null when the Parametres key is absent.
        /// </summary>
        [JsonProperty("Parametres")]
        public List<PreferenceKeyValue> MSettings { get; set; }
    }
}
