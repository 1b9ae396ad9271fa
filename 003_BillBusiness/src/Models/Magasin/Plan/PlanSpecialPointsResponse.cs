/*
 * Special points reply that extends GenericResponse. The Points array is read into Items, which
 * stays null when the key is absent.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace Bill.Business.Models.Magasin.Plan
{
    using Bill.Business.Services.Http;

    public class PlanSpecialPointsResponse : GenericResponse
    {
        [JsonProperty("Points")]
        public List<PlanSpecialPoint> Items { get; set; }
    }
}
