/*
 * Describes one store as bound from JSON, from its identifiers to nested lists of concepts,
 * partners, opening hours and other store data. A list whose key is missing stays null rather than
 * empty, so readers must check before iterating.
 */
using System.Collections.Generic;
using Bill.Business.Models.Partenaire;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    public class ReferentialMagasin : GenericResponse
    {
        #region Public properties
        [JsonProperty("IdPdv")]
        public string Id { get; set; }

        /// <summary>
        /// Virtual so that ConceptMagasinResponse can override it and bind the name from "Libelle"
        /// instead of "NomMagasin".
        /// </summary>
        [JsonProperty("NomMagasin")]
        public virtual string Name { get; set; }

        [JsonProperty("ExistePlan")]
        public bool HasMapMagasin { get; set; }

        [JsonProperty("Concepts")]
        public List<ConceptMagasinResponse> Concepts { get; set; }

        /// <summary>
        /// Reuses the concept type, which itself derives from this class, so each station can carry
        /// every store field too.
        /// </summary>
        [JsonProperty("StationsServices")]
        public List<ConceptMagasinResponse> StationsServices { get; set; }

        [JsonProperty("ReseauxSociaux")]
        public List<SocialNetworkResponse> ReseauxSociaux { get; set; }

        [JsonProperty("ApplicationsPartenaires")]
        public List<PartenaireResponse> Applications { get; set; }

        [JsonProperty("SitesPartenaires")]
        public List<SitePartenaireResponse> Sites { get; set; }

        [JsonProperty("Coordonnees")]
        public CoordonneesMagasinResponse Coordonnees { get; set; }

        [JsonProperty("Horaires")]
        public List<HoraireResponse> Horaires { get; set; }

        [JsonProperty("HorairesExceptionnels")]
        public List<HoraireExceptionnelResponse> HorairesExceptionnels { get; set; }

        [JsonProperty("ReleveCarburants")]
        public InfoCarburantsResponse ReleveCarburants { get; set; }
        #endregion
    }
}
