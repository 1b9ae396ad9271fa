/*
 * Carries everything sent to create a loyalty card: civility, names, optional birth date, postal
 * address, phones, email, secret code and three consent flags. The class has no opt-in attribute,
 * so every public property is written under its JsonProperty key. With Json.NET defaults, unset
 * strings and the birth date go out as JSON null.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Compte.FidelityCardCreation
{
    public class CreationCardPayload
    {
        [JsonProperty("CiviliteCode")]
        public string CiviliteCode { get; set; }

        [JsonProperty("Nom")]
        public string LastName { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        [JsonProperty("DateNaissance")]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("AdresseNumero")]
        public string AddressNumber { get; set; }

        [JsonProperty("Adresse")]
        public string AddressStreet { get; set; }

		[JsonProperty("CodePostal")]
		public string CodePostal { get; set;}

		[JsonProperty("Ville")]
		public string City { get; set;}

		/// <summary>
		/// Here PhoneNumber is the mobile number (TelephonePortable) and HomePhoneNumber is the
		/// landline. In AccountPersonalDataResponse, PhoneNumber maps to TelephoneFixe instead.
		/// </summary>
		[JsonProperty("TelephoneFixe")]
		public string HomePhoneNumber { get; set;}

		[JsonProperty("TelephonePortable")]
		public string PhoneNumber { get; set;}

		[JsonProperty("Email")]
		public string Email { get; set;}

		[JsonProperty("CodeSecret")]
		public string SecretCode { get; set; }

        /// <summary>
        /// The three consent flags default to false, so any flag not set is sent as false.
        /// </summary>
        [JsonProperty("OptInMail")]
        public bool IsOptinMailActive { get; set; }

        [JsonProperty("OptInSms")]
        public bool IsOptinSmsActive { get; set; }

        [JsonProperty("OptInProfilage")]
        public bool IsOptinComActive { get; set; }

		public CreationCardPayload()
        {
		}
	}
}
