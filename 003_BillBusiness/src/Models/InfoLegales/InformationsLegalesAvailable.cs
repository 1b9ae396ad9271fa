/*
 * Response listing which legal documents exist, each with an Id and a display label. Each list
 * entry also derives from GenericResponse, so it carries those inherited members too.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoLegales
{
    public class InformationsLegalAvailableResponse : GenericResponse
    {
        [JsonProperty("DisponibiliteDocuments")]
        public List<InformationsLegalDocument> DocumentList { get; set; }
    }

    public class InformationsLegalDocument : GenericResponse
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("LibelleDocument")]
        public string Label { get; set; }
    }
}
