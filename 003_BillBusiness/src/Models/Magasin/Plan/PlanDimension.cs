/*
 * Width and height of a floor plan, read from Largeur and Hauteur into float properties named for
 * landscape orientation.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanDimension
    {
        [JsonProperty("Largeur")]
        public float LandscapeWidth { get; set; }

        [JsonProperty("Hauteur")]
        public float LandscapeHeight { get; set; }
    }
}
