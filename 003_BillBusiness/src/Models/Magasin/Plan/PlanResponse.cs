/*
 * Plan reply that extends GenericResponse. The EspacesVentes array becomes the list of selectable
 * sales areas in Items.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace Bill.Business.Models.Magasin.Plan
{
    using Bill.Business.Services.Http;

    public class PlanResponse : GenericResponse
    {
        [JsonProperty("EspacesVentes")]
        public List<PlanSelectionItem> Items { get; set; }
    }
}
