using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    /// <summary>
    /// A shop concept or service inside a store. It inherits every store field, but only the fields
    /// below are mapped from concept entries.
    /// </summary>
    public class ConceptMagasinResponse : ReferentialMagasin
    {
        /// <summary>
        /// Identifiant du Concept
        /// </summary>
        [JsonProperty("IdConcept")]
        public string ConceptId { get; set; }

        /// <summary>
        /// Liblle du concept magasin
        /// </summary>
        [JsonProperty("Libelle")]
        public override string Name { get; set; }

        /// <summary>
        /// Url de la photo du concept
        /// </summary>
        [JsonProperty("UrlLogo")]
        public string UrlPhoto { get; set; }

        /// <summary>
        /// Libelle du concept magasin, personnalisé
        /// </summary>
        [JsonProperty("LibellePerso")]
        public string CustomizedName { get; set; }

        /// <summary>
        /// When true, the concept offers appointment booking.
        /// </summary>
        [JsonProperty("ServicePriseRdv")]
        public bool IsPriseRendezVousAvailable { get; set; }
    }
}
