/*
 * Models for creating a fidelity card and for looking up postal addresses. CreationCardPayload
 * serializes civility, names, birth date, postal address, two phone numbers, email, a secret code
 * and three opt-in flags. CreationCardResponse returns the new card number on top of
 * GenericResponse. GeoPostalResponse and GeoPostalPoint read a GeoJSON-style feature collection,
 * where each feature's "properties" object holds the address parts.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.FidelityCardCreation
{
    public class CreationCardPayload
    {

        [JsonProperty("CiviliteCode")]
        public string CiviliteCode { get; set; }

        [JsonProperty("Nom")]
        public string LastName { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        /// <summary>
        /// Nullable like the other birth dates in these models, so when left unset it goes out as
        /// JSON null.
        /// </summary>
        [JsonProperty("DateNaissance")]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("AdresseNumero")]
        public string AddressNumber { get; set; }

        [JsonProperty("Adresse")]
        public string AddressStreet { get; set; }

        [JsonProperty("CodePostal")]
        public string CodePostal { get; set; }

        [JsonProperty("Ville")]
        public string City { get; set; }

        [JsonProperty("PaysCode")]
        public string CountryCode { get; set; }

        [JsonProperty("TelephoneFixe")]
        public string HomePhoneNumber { get; set; }

        [JsonProperty("TelephonePortable")]
        public string PhoneNumber { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("CodeSecret")]
        public string SecretCode { get; set; }

        /// <summary>
        /// The three opt-in flags are plain bools, so any flag that is not set explicitly is sent
        /// as false.
        /// </summary>
        [JsonProperty("OptInMail")]
        public bool IsOptinMailActive { get; set; }

        [JsonProperty("OptInSms")]
        public bool IsOptinSmsActive { get; set; }

        [JsonProperty("OptInProfilage")]
        public bool IsOptinComActive { get; set; }
    }

    public class CreationCardResponse : GenericResponse
    {
        [JsonProperty("NoCarteFid")]
        public string FidelityNumber { get; set; }

    }

    /// <summary>
    /// Only the "properties" object of each feature is mapped; geometry and any other keys are
    /// ignored during deserialization.
    /// </summary>
    public class GeoPostalResponse
    {
        [JsonProperty("features")]
        public List<Feature> Features { get; set; }

        public class Feature
        {
            [JsonProperty("properties")]
            public GeoPostalPoint Properties { get; set; }
        }
    }

    /// <summary>
    /// Every field is a string, including house number and postcode, so values such as leading
    /// zeros are kept exactly as received.
    /// </summary>
    public class GeoPostalPoint
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("housenumber")]
        public string Housenumber { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
