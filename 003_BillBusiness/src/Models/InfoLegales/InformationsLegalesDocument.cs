/*
 * Response carrying one legal document as raw HTML in DocHtml, plus the GenericResponse members.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoLegales
{
    public class InformationsLegalesDocument : GenericResponse
    {
        [JsonProperty("DocHtml")]
        public string DocHtml { get; set; }
    }
}
