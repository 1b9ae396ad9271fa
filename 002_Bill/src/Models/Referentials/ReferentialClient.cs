/*
 * Describes the customer part of the referential payload. ReferentialClient groups personal
 * details, the loyalty balance block and the contact optins reused from the preferences models.
 * FidelityInfo also exposes two computed, non-serialized values for display: a formatted balance
 * and the current year.
 */
using System;
using System.Collections.Generic;

using Bill.Models.Compte.Cagnotte;
using Bill.Business.Models.Preferences;
using Bill.Business.Services.Http;
using Bill.Utils.Extensions;
using Newtonsoft.Json;
using Bill.Business.Models.Preferences;

namespace Bill.Models.Referentials
{
    public class ReferentialClient : GenericResponse
    {
        [JsonProperty("InfosPerso")]
        public ClientInfo Infos { get; set; }

        [JsonProperty("SoldeFid")]
        public FidelityInfo Fidelity { get; set; }

        [JsonProperty("Optins")]
        public PreferenceOptinsResponse Optins { get; set; }
    }

    public class ClientInfo
    {
        [JsonProperty("Civilite")]
        public string GenderLabel { get; set; }

        [JsonProperty("CiviliteCode")]
        public string GenderCode { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        [JsonProperty("Nom")]
        public string LastName { get; set; }

        /// <summary>
        /// Not nullable, so a missing birth date deserializes as DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateNaissance")]
        public DateTime Birthdate { get; set; }

        [JsonProperty("AdresseNumero")]
        public string NumberAddress { get; set; }

        [JsonProperty("Adresse")]
        public string RoadAddress { get; set; }

        [JsonProperty("CodePostal")]
        public string PostalCode { get; set; }

        [JsonProperty("Ville")]
        public string City { get; set; }

        [JsonProperty("Pays")]
        public string Country { get; set; }

        [JsonProperty("PaysCode")]
        public string CountryCode { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("TelephonePortable")]
        public string PhoneNumber { get; set; }
    }

    public class FidelityInfo
    {
        /// <summary>
        /// Stored as a decimal to keep the exact amount; the formatted string below is derived from
        /// it on every read.
        /// </summary>
        [JsonProperty("SoldeCarteFidelite")]
        public decimal FidelityAmountDigital { get; set; }

        /// <summary>
        /// Computed on each read from the decimal balance and skipped by JsonIgnore, so it never
        /// travels to or from the API.
        /// </summary>
        [JsonIgnore]
        public string FidelityAmountFormatted => FidelityAmountDigital.ToGalmetroPriceString(2, "€", false);

        [JsonProperty("LabelSoldeCarteFidelite")]
        public string FidelityCardAmountLabel { get; set; }

        [JsonProperty("LabelSoldeCarteFideliteHl")]
        public string FidelityCardAmountOfflineLabel { get; set; }

        [JsonProperty("AfficherCompteurDePoints")]
        public bool DisplayFidelityCardPoints { get; set; }

        /// <summary>
        /// Point counter entries arrive as plain strings, with DisplayFidelityCardPoints as a
        /// separate flag beside them.
        /// </summary>
        [JsonProperty("CompteurDePoints")]
        public List<string> FidelityCardPoints { get; set; }

        [JsonProperty("Generosite")]
        public List<GenerositeGainResponse> GenerositeGainList { get; set; }

        /// <summary>
        /// Reads the device clock on each access, so it follows local time rather than any server
        /// value.
        /// </summary>
        [JsonIgnore]
        public int CurrentYear => DateTime.Now.Year;
    }
}
