/*
 * One plan image for a given zoom value, with separate horizontal and vertical image strings and a
 * version number kept as a string.
 */
using Newtonsoft.Json;


namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanImage
    {
        [JsonProperty("Zoom")]
        public float Zoom { get; set; }

        [JsonProperty("ImgHorisontale")]
        public string HorizontalImage { get; set; }

        [JsonProperty("ImgVerticale")]
        public string VerticalImage { get; set; }

        [JsonProperty("NoVersion")]
        public string NoVersion { get; set; }
    }
}
