/*
 * One address match from a geographic lookup: identifier, display label, house number, postcode,
 * city, street, a type and a name, each a string mapped from its lower-case JSON key.
 */
using Newtonsoft.Json;
using System;

namespace Bill.Models.CreationFid
{
    public class GeoPostalPoint
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("housenumber")]
        public string Housenumber { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        /// <summary>
        /// Type is a plain string, so no set of values is enforced here.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
