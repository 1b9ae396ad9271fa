/*
 * Deserialization target for market offers: GenericResponse fields plus the Offres list.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class MarcheResponse : GenericResponse
    {
        [JsonProperty("Offres")]
        public IList<OffreResponse> OfferList { get; set; }
    }
}
