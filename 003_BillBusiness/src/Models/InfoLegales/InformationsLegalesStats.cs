/*
 * Response carrying the label text mapped from LibelleDigitalServiceAct, plus the GenericResponse
 * members.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoLegales
{
    public class InformationsLegalesStats : GenericResponse
    {
        [JsonProperty("LibelleDigitalServiceAct")]
        public string LabelDigitalServiceAct { get; set; }
    }

}
