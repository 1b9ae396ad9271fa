/*
 * Maps JSON holding a single CRC value under the key ListeMagasinsCRC.
 */
using Newtonsoft.Json;

namespace Bill.Models.Resources
{
    public class CrcLocal
    {
        [JsonProperty(PropertyName = "ListeMagasinsCRC")]
        public long CRC_MAGASINS { get; set; }
    }   
}
