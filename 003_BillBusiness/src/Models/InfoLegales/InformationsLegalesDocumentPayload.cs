/*
 * Request body naming the legal document to fetch, under the lowercase key idDocument.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoLegales
{
    public class InformationsLegalesDocumentPayload
    {
        [JsonProperty("idDocument")]
        public string IdDocument { get; set; }
    }
}
