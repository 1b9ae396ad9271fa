/*
 * Store model read from JSON: identity, address, coordinates, contacts, concepts, social networks,
 * partner apps and opening hours. Read-only members build the display address and split
 * exceptional hours into openings and closures. Concept derives from it and overrides Id, Name and
 * both analytics values, so the virtual members change meaning there.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using System.Linq;
using Bill.Business.Models.Magasin;

namespace Bill.Models.Magasin
{
    public class Magasin
    {
        [JsonProperty(PropertyName = "NO_MAGASIN")]
        public virtual string Id { get; set; }

        [JsonProperty(PropertyName = "NO_MAGASIN_REFERENCE")]
        public string MagasinRef { get; set; }

        [JsonProperty(PropertyName = "URL_IMAGE")]
        public string UrlImage { get; set; }

        [JsonProperty(PropertyName = "NOM_MAGASIN")]
        public virtual string Name { get; set; }

        [JsonProperty(PropertyName = "FAX")]
        public string Fax { get; set; }

        [JsonProperty(PropertyName = "CONCEPTS")]
        public List<Concept> Concepts { get; set; }

        [JsonProperty(PropertyName = "RESEAUX_SOCIAUX")]
        public List<SocialNetwork> ReseauxSociaux { get; set; }

        [JsonProperty(PropertyName = "APPLICATIONS_PARTENAIRES")]
        public List<Bill.Business.Models.Partenaire.Partenaire> Applications { get; set; }

        [JsonProperty(PropertyName = "ADRESSE")]
        public string Address { get; set; }

        [JsonProperty(PropertyName = "VILLE")]
        public string City { get; set; }

        [JsonProperty(PropertyName = "CODE_POSTAL")]
        public string ZipCode { get; set; }

        /// <summary>
        /// Not nullable, so a missing coordinate reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "LONGITUDE")]
        public double Longitude { get; set; }

        [JsonProperty(PropertyName = "LATITUDE")]
        public double Latitude { get; set; }

        [JsonProperty(PropertyName = "HORAIRES")]
        public List<Horaire> Horaires { get; set; }

        [JsonProperty(PropertyName = "TELEPHONE")]
        public string Phone { get; set; }

        /// <summary>
        /// May be null; the lists below treat null as empty.
        /// </summary>
        [JsonProperty(PropertyName = "HORAIRES_EXCEPTIONNELS")]
        public List<Horaire> HorairesExceptionnels { get; set; }

        [JsonProperty(PropertyName = "EXCEP_TEXTE")]
        public string ExceptionText { get; set; }

        [JsonProperty(PropertyName = "EXCEP_HORAIRES")]
        public string ExceptionHoraire { get; set; }

        /// <summary>
        /// Taken as sent, independent of ExceptionText and ExceptionHoraire.
        /// </summary>
        [JsonProperty("EXCEP_A_DU_CONTENU")]
        public bool HasException { get; set; }

        /// <summary>
        /// Address, a line break, then zip and city; e.g. "1 rue X", "75001", "Paris" give "1 rue
        /// X" then "75001 Paris". Null parts join as empty.
        /// </summary>
        [JsonIgnore]
        public string AddressToDisplay => this.Address + Environment.NewLine + this.ZipCode + " " + this.City;

        /// <summary>
        /// Fixed "Hyper" here; Concept overrides both analytics values.
        /// </summary>
        public virtual string GoogleAnalyticsShopType => "Hyper";

        public virtual string GoogleAnalyticsShopLabel => Name;

        /// <summary>
        /// Builds a new list on every read, keeping the entries not flagged closed; never null.
        /// </summary>
        public List<Horaire> OuvertureExceptionnels => this.HorairesExceptionnels == null ? new List<Horaire>() : this.HorairesExceptionnels.Where(horaire => !horaire.IsFermetureExceptionnel).ToList();

        public List<Horaire> FermetureExceptionnels => this.HorairesExceptionnels == null ? new List<Horaire>() : this.HorairesExceptionnels.Where(horaire => horaire.IsFermetureExceptionnel).ToList();

        /// <summary>
        /// Each Has property rebuilds its filtered list before testing it.
        /// </summary>
        public bool HasOuvertureExceptionnel => this.OuvertureExceptionnels.Any();

        public bool HasFermetureExceptionnels => this.FermetureExceptionnels.Any();
    }
}
