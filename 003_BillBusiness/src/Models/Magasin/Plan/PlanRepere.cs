/*
 * A landmark on a plan, with its title, position and icon.
 */
using Newtonsoft.Json;


namespace Bill.Business.Models.Magasin.Plan
{
    public class PlanRepere
    {
        [JsonProperty("Titre")]
        public string Title { get; set; }

        [JsonProperty("Position")]
        public PlanPosition Position { get; set; }

        [JsonProperty("Icone")]
        public string Image { get; set; }

        /// <summary>
        /// True only when Image has a non-whitespace character, so a null, empty or blank icon
        /// counts as no image.
        /// </summary>
        public bool HasImage => !string.IsNullOrWhiteSpace(Image);
    }
}
