/*
 * A selectable sales area with its label, the category names it covers and its floors, each of
 * which carries plans and landmarks.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanSelectionItem
    {
        [JsonProperty("Libelle")]
        public string Libelle { get; set; }

        [JsonProperty("Categories")]
        public string[] Categories { get; set; }

        [JsonProperty("Etages")]
        public List<PlanFloor> Floors { get; set; }
    }
}
