/*
 * Holds a long checksum read from the "ListeMagasinsCRC" JSON key.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Resources
{
    public class CrcLocal
    {
        [JsonProperty("ListeMagasinsCRC")]
        public long CRC_MAGASINS { get; set; }

        public CrcLocal()
        {

        }
    }
}
