/*
 * Request body carrying one case number under the "noDossier" key.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.SAV
{
    public class DossierPayload
    {
        [JsonProperty("noDossier")]
        public string CaseNumber { get; set; }
    }
}
