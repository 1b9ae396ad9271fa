/*
 * Unwraps a lookup response in which each entry of the features list carries its GeoPostalPoint
 * inside a nested properties object.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Models.CreationFid
{
    public class GeoPostalResponse
    {
        [JsonProperty("features")]
        public List<Feature> Features { get; set; }

        public class Feature
        {
            [JsonProperty("properties")]
            public GeoPostalPoint Properties { get; set; }
        }
    }
}
