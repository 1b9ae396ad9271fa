/*
 * Request body naming a queue by IdFile, plus a flag sent as "GeoLoc" saying whether the client is
 * inside the store area.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.FileAttente
{
    public class ReserveTicketPayload
    {

        [JsonProperty("IdFile")]
        public string IdFile { get; set; }

        [JsonProperty("GeoLoc")]
        public bool IsInMagasinArea { get; set; }


    }
}
