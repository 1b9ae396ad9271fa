/*
 * Reads the account holder's stored personal data: civility, names, birth date, full address with
 * a complement line and country code, email, two phone numbers and a housing type code. Every
 * field is a string except the birth date.
 */
using System;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Compte.PersonalData
{
	public class AccountPersonalDataResponse : GenericResponse
    {
		/// <summary>
		/// The server's CiviliteCode key goes to GenderCode here, while CreationCardPayload keeps
		/// the name CiviliteCode.
		/// </summary>
		[JsonProperty("CiviliteCode")]
		public string GenderCode { get; set; }

		[JsonProperty("Prenom")]
		public string FirstName { get; set; }

		[JsonProperty("Nom")]
		public string LastName { get; set; }

		/// <summary>
		/// The birth date is nullable, so a null or missing value reads as null instead of failing
		/// the conversion.
		/// </summary>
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
		/// The mobile number goes to PhoneNumberCellular and the landline to PhoneNumber, the
		/// opposite of what PhoneNumber means in CreationCardPayload.
		/// </summary>
		[JsonProperty("TelephonePortable")]
		public string PhoneNumberCellular { get; set; }

		[JsonProperty("TelephoneFixe")]
		public string PhoneNumber { get; set; }

		[JsonProperty("TypeHabitationCode")]
		public string HabitationType { get; set; }

		public AccountPersonalDataResponse()
        {
		}
	}
}
