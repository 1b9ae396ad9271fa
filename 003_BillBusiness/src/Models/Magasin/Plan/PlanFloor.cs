/*
 * One floor of a sales area plan. It holds the floor label, whether the floor is shown by default,
 * its dimensions, its plan images with their zoom values and its landmark categories, each
 * grouping the landmarks drawn on the floor.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanFloor
    {
        [JsonProperty("Etage")]
        public string Floor { get; set; }

        [JsonProperty("Defaut")]
        public bool IsDefault { get; set; }

        [JsonProperty("Dimensions")]
        public PlanDimension Dimensions { get; set; }

        /// <summary>
        /// The rotation is kept as the raw string sent by the server, and nothing here parses it.
        /// </summary>
        [JsonProperty("RotationCaisse")]
        public string RotationCaisse { get; set; }

        [JsonProperty("Plans")]
        public List<PlanImage> PlanImages { get; set; }

        [JsonProperty("CategoriesReperes")]
        public List<PlanCategoriesRepere> Categories { get; set; }
    }
}
