/*
 * Models the store part of the referential payload: identity, plan flag, concepts and service
 * stations, social links, partner apps and sites, contact details, regular and exceptional hours,
 * and fuel prices. ConceptMagasinResponse inherits from ReferentialMagasin, so a concept reuses
 * the store shape but reads its name from Libelle instead of NomMagasin. Opening times arrive as
 * nullable TimeSpan pairs for morning and afternoon, while prices and colours stay plain strings.
 */
using System.Collections.Generic;

using Bill.Business.Models.Partenaire;
using Bill.Business.Models.Services;
using Bill.Business.Services.Http;

using Newtonsoft.Json;
using Bill.Business.Models.Partenaire;

namespace Bill.Models.Referentials
{
    public class ReferentialMagasin : GenericResponse
    {
        /// <summary>
        /// Id and Name are both virtual; the derived concept type overrides only Name.
        /// </summary>
        [JsonProperty("NoMagasin")]
        public virtual string Id { get; set; }

        [JsonProperty("NomMagasin")]
        public virtual string Name { get; set; }

        [JsonProperty("ExistePlan")]
        public bool GotPlan { get; set; }

        [JsonProperty("Concepts")]
        public List<ConceptMagasinResponse> Concepts { get; set; }

        /// <summary>
        /// Service stations use the same concept type as Concepts.
        /// </summary>
        [JsonProperty("StationsServices")]
        public List<ConceptMagasinResponse> StationsServices { get; set; }

        [JsonProperty("ReseauxSociaux")]
        public List<SocialNetworkResponse> ReseauxSociaux { get; set; }

        /// <summary>
        /// Partner apps reuse PartenaireResponse from the partner models.
        /// </summary>
        [JsonProperty("ApplicationsPartenaires")]
        public List<PartenaireResponse> Applications { get; set; }

        /// <summary>
        /// Partner sites use their own lighter type with a label, a logo and a site URL.
        /// </summary>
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
    }

    /// <summary>
    /// Because it derives from ReferentialMagasin, each concept also carries every store field and
    /// the GenericResponse fields, all left unset when the concept JSON lacks them.
    /// </summary>
    public class ConceptMagasinResponse : ReferentialMagasin
    {
        /// <summary>
        /// Overriding the property moves it to the Libelle key, so a concept item does not read
        /// NomMagasin.
        /// </summary>
        [JsonProperty("Libelle")]
        public override string Name { get; set; }

        [JsonProperty("UrlLogo")]
        public string UrlPhoto { get; set; }

        [JsonProperty("LibellePerso")]
        public string CustomizedName { get; set; }
    }

    public class SocialNetworkResponse
    {
        [JsonProperty("Code")]
        public string Type { get; set; }

        [JsonProperty("Valeur")]
        public string Id { get; set; }
    }

    public class HoraireResponse
    {
        [JsonProperty("Jour")]
        public string Day { get; set; }

        [JsonProperty("LibelleHoraire")]
        public string Label { get; set; }

        /// <summary>
        /// Nullable, so a half-day without times can stay empty; Newtonsoft.Json parses a TimeSpan
        /// from a string such as "08:30:00".
        /// </summary>
        [JsonProperty("OuvertureMatin")]
        public System.TimeSpan? HoraireDebutMatin { get; set; }

        [JsonProperty("FermetureMatin")]
        public System.TimeSpan? HoraireFinMatin { get; set; }

        [JsonProperty("OuvertureApresMidi")]
        public System.TimeSpan? HoraireDebutAprem { get; set; }

        [JsonProperty("FermetureApresMidi")]
        public System.TimeSpan? HoraireFinAprem { get; set; }
    }

    public class HoraireExceptionnelResponse
    {
        [JsonProperty("DateTexte")]
        public string Label { get; set; }

        [JsonProperty("Ferme")]
        public bool IsFermetureExceptionnel { get; set; }

        [JsonProperty("Date")]
        public System.DateTime? DateHoraireExceptionnel { get; set; }

        [JsonProperty("OuvertureMatin")]
        public System.TimeSpan? HoraireDebutMatin { get; set; }

        [JsonProperty("FermetureMatin")]
        public System.TimeSpan? HoraireFinMatin { get; set; }

        [JsonProperty("OuvertureApresMidi")]
        public System.TimeSpan? HoraireDebutAprem { get; set; }

        [JsonProperty("FermetureApresMidi")]
        public System.TimeSpan? HoraireFinAprem { get; set; }

        /// <summary>
        /// Id is read from the CRC key, not from a dedicated id field.
        /// </summary>
        [JsonProperty("CRC")]
        public string Id { get; set; }
    }

    public class CoordonneesMagasinResponse
    {
        [JsonProperty("Adresse")]
        public string Address { get; set; }

        [JsonProperty("Ville")]
        public string City { get; set; }

        [JsonProperty("CodePostal")]
        public string ZipCode { get; set; }

        [JsonProperty("Telephone")]
        public string Phone { get; set; }

        /// <summary>
        /// Doubles default to 0 when the keys are absent, leaving the coordinates at 0, 0.
        /// </summary>
        [JsonProperty("Longitude")]
        public double Longitude { get; set; }

        [JsonProperty("Latitude")]
        public double Latitude { get; set; }

        [JsonProperty("DEPARTEMENT")]
        public string Departement { get; set; }
    }

    public class InfoCarburantsResponse
    {
        [JsonProperty("Libelle")]
        public string Infos { get; set; }

        [JsonProperty("Carburants")]
        public List<CarburantResponse> Carburants { get; set; }
    }

    public class CarburantResponse
    {
        [JsonProperty("Titre")]
        public string Title { get; set; }

        /// <summary>
        /// Price and colour stay strings, so no numeric or colour parsing happens here.
        /// </summary>
        [JsonProperty("Prix")]
        public string Prix { get; set; }

        [JsonProperty("Couleur")]
        public string ColorStr { get; set; }
    }

    public class SitePartenaireResponse
    {
        [JsonProperty("Libelle")]
        public string Label { get; set; }

        [JsonProperty("UrlLogo")]
        public string UrlLogo { get; set; }

        [JsonProperty("UrlSite")]
        public string UrlSite { get; set; }
    }
}
