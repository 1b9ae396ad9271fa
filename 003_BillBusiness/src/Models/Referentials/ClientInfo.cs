/*
 * Carries a client's personal details as read from or written to JSON. Newtonsoft.Json binds each
 * English-named property to a French-keyed field, so a property can be renamed freely but changing
 * a JsonProperty name breaks the mapping. ReferentialClient holds it under "InfosPerso".
 */
using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    public class ClientInfo
    {
        /// <summary>
        /// Civilité (Monsieur, Madame)
        /// </summary>
        [JsonProperty("Civilite")]
        public string GenderLabel { get; set; }

        /// <summary>
        /// Le code Civilité pour les int et fr
        /// </summary>
        [JsonProperty("CiviliteCode")]
        public string GenderCode { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        [JsonProperty("Nom")]
        public string LastName { get; set; }

        /// <summary>
        /// Not nullable: when the key is absent the value stays default(DateTime), so a missing
        /// birthdate reads as DateTime.MinValue.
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
}
