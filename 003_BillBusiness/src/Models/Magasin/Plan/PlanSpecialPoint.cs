/*
 * A special point on a plan with its category and type strings. The JSON Point object supplies its
 * title, icon, floor and position.
 */
using Newtonsoft.Json;

using System;

namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanSpecialPoint
    {
        [JsonProperty("Categorie")]
        public string Categorie { get; set; }

        [JsonProperty("Type")]
        public string Type { get; set; }

        [JsonProperty("Point")]
        public PlanSpecialPointInfos PlanSpecialPointInfos { get; set; }
    }
}
