/*
 * X and Y coordinates of a point on a plan, stored as floats in properties named for landscape
 * orientation.
 */
using Newtonsoft.Json;


namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanPosition
    {
        [JsonProperty("X")]
        public float LandscapeX { get; set; }

        [JsonProperty("Y")]
        public float LandscapeY { get; set; }
    }
}
