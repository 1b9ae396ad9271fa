/*
 * Carries an account personal-data update: the constructor hands the card number and password to
 * the base payload, and each contact or address field is set separately and serialized under the
 * JSON key named in its attribute.
 */
using Newtonsoft.Json;

namespace Bill.Models.Compte.PersonalData
{
    public class ModifyAccountPersonalDataPayload : FidelitySecretCheckPayload
    {
        [JsonProperty("Email")]
        public string Email { get; set; }

        /// <summary>
        /// The JSON keys differ from the property names, so renaming a property keeps the wire
        /// format, but editing an attribute string changes it.
        /// </summary>
        [JsonProperty("TelephonePortable")]
        public string PhoneNumberCellular { get; set; }

        [JsonProperty("CodePostal")]
        public string PostalCode { get; set; }

        [JsonProperty("TelephoneFixe")]
        public string PhoneNumber { get; set; }

        [JsonProperty("PaysCode")]
        public string CountryCode { get; set; }

        [JsonProperty("CiviliteCode")]
        public string GenderCode { get; set; }

        [JsonProperty("Adresse")]
        public string Address { get; set; }

        [JsonProperty("AdresseComplement")]
        public string AddressExtraInformations { get; set; }

        [JsonProperty("Ville")]
        public string City { get; set; }

        public ModifyAccountPersonalDataPayload(string fidelityCardNumber, string fidelityCardPassword) : base(fidelityCardNumber, fidelityCardPassword)
        {
        }
    }
}
