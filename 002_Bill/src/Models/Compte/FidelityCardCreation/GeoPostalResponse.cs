/*
 * Reads a GeoJSON-style feature collection and keeps only each feature's properties object, as a
 * GeoPostalPoint. Feature is the nested wrapper that models that level.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Models.Compte.FidelityCardCreation
{
    public class GeoPostalResponse
    {
        [JsonProperty("features")]
        public List<Feature> Features { get; set; }

        public GeoPostalResponse()
        {
        }

        public class Feature
        {
            [JsonProperty("properties")]
            public GeoPostalPoint Properties { get; set; }
        }
    }
}
