/*
 * Scan result; Value is declared object, so Newtonsoft.Json leaves a raw token or primitive that
 * readers interpret by Type.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Scan
{
    public class ScanDataResponse : GenericResponse
    {
        [JsonProperty("Type")]
        public string Type { get; set; }

        [JsonProperty("Objet")]
        public object Value { get; set; }
    }
}
