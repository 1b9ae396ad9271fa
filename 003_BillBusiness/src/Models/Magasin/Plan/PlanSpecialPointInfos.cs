/*
 * Details of a special point: its title, icon, floor number and position. Unlike PlanFloor, which
 * names its floor with a string, this type reads the floor as an int.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanSpecialPointInfos
    {
        [JsonProperty("Titre")]
        public string Titre { get; set; }

        [JsonProperty("Icone")]
        public string Image { get; set; }

        [JsonProperty("Etage")]
        public int Etage { get; set; }

        [JsonProperty("Position")]
        public PlanPosition Position { get; set; }
    }
}
