/*
 * Wraps the leaflet list from ListeProspectus in the common GenericResponse envelope; the list is
 * null when the key is absent.
 */
using System.Collections.Generic;

using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Prospectus.Catalogue
{
    public class ProspectusListItemResponse : GenericResponse
    {
        [JsonProperty("ListeProspectus")]
        public List<ProspectusItemResponse> ProspectusList { get; set; }
    }
}
