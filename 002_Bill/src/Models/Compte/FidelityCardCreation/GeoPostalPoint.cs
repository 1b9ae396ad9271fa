/*
 * Holds one address suggestion: an id, a full label and its parts (house number, postcode, city,
 * street), plus a type and a name. Every value, house number and postcode included, is kept as a
 * string. Json.NET matches each property to its lower-case key.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Compte.FidelityCardCreation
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

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public GeoPostalPoint()
        {
        }
    }
}
