/*
 * Deserialized personal data: civility code, names, optional birth date, street number, address
 * and complement, postal code, city, country code, email, mobile and landline numbers, and a
 * housing type code, alongside the GenericResponse fields. Every value except the birth date is a
 * string, codes included.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System;

namespace Bill.Business.Models.Compte.PersonalData
{
    public class AccountPersonalDataResponse : GenericResponse
    {
        [JsonProperty("CiviliteCode")]
        public string GenderCode { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        [JsonProperty("Nom")]
        public string LastName { get; set; }

        [JsonProperty("DateNaissance")]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("AdresseNumero")]
        public string AddressNumber { get; set; }

        [JsonProperty("Adresse")]
        public string Address { get; set; }

        [JsonProperty("AdresseComplement")]
        public string AddressExtraInformations { get; set; }

        [JsonProperty("CodePostal")]
        public string PostalCode { get; set; }

        [JsonProperty("Ville")]
        public string City { get; set; }

        [JsonProperty("PaysCode")]
        public string CountryCode { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        /// <summary>
        /// "TelephonePortable" lands in MobileNumber and "TelephoneFixe" in PhoneNumber, while the
        /// modify payload maps the same keys to PhoneNumberCellular and PhoneNumber.
        /// </summary>
        [JsonProperty("TelephonePortable")]
        public string MobileNumber { get; set; }

        [JsonProperty("TelephoneFixe")]
        public string PhoneNumber { get; set; }

        [JsonProperty("TypeHabitationCode")]
        public string HabitationType { get; set; }
    }

}
