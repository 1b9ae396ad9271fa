/*
 * A labeled category of a floor plan that groups its landmarks, each a PlanRepere with a title,
 * position and icon.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanCategoriesRepere
    {
        [JsonProperty("LibelleCategorie")]
        public string CategoryLabel { get; set; }

        [JsonProperty("Reperes")]
        public List<PlanRepere> Reperes { get; set; }
    }
}
