/*
 * Store concept that reuses the Magasin shape but reads Id and Name from concept keys, adds photo,
 * logo and a custom name, and chooses a display name. The payload sends a concept id with a
 * request.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Magasin
{
    public class Concept : Magasin
    {
        [JsonProperty(PropertyName = "ID_CONCEPT_MAGASIN")]
        public override string Id { get; set; }

        [JsonProperty(PropertyName = "LIBELLE")]
        public override string Name { get; set; }

        [JsonProperty(PropertyName = "URL_PHOTO")]
        public string UrlPhoto { get; set; }

        [JsonProperty(PropertyName = "URL_LOGO")]
        public string UrlLogo { get; set; }

        [JsonProperty(PropertyName = "LIBELLE_PERSONNALISE")]
        public string CustomizedName { get; set; }

        /// <summary>
        /// Prefers the custom name, then Name, and returns empty rather than null or blank; e.g.
        /// CustomizedName "  " and Name "Drive" give "Drive".
        /// </summary>
        [JsonIgnore]
        public string DisplayedName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.CustomizedName))
                {
                    return this.CustomizedName;
                }
                else if (string.IsNullOrWhiteSpace(this.Name))
                {
                    return string.Empty;
                }
                else
                {
                    return this.Name;
                }
            }
        }

        /// <summary>
        /// Analytics get the base name as shop type and the custom name, possibly null, as label.
        /// </summary>
        public override string GoogleAnalyticsShopType => this.Name;

        public override string GoogleAnalyticsShopLabel => this.CustomizedName;
    }

    public class ConceptPayload : GenericPayload
    {
        /// <summary>
        /// An int here, whereas Concept.Id is read as a string.
        /// </summary>
        [JsonProperty(PropertyName = "ID_CONCEPT_MAGASIN")]
        public int IdConcept { get; set; }
    }
}
