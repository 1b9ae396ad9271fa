/*
 * Extends GenericResponse with one RedirectUrl string, exposed through the Url property.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Vignettage
{
    public class VignettageInfo : GenericResponse
    {
        [JsonProperty("RedirectUrl")]
        public string Url { get; set; }
    }
}
