/*
 * Request body for updating personal data: the inherited Hash, Date and NoFid, plus email, phones,
 * postal code, country, civility code, address lines and city.
 */
using Newtonsoft.Json;
using Bill.Business.Services.Http;

namespace Bill.Business.Models.Compte.PersonalData
{
    public class ModifyAccountPersonalDataPayload:FidelitySecretCheckPayload
    {
        /// <summary>
        /// The hash covers only card number, secret code and timestamp, so none of the personal
        /// fields set afterwards enter it.
        /// </summary>
        public ModifyAccountPersonalDataPayload(string fidelityCardNumber, string fidelityCardPassword) : base(fidelityCardNumber, fidelityCardPassword)
        {
        }

        [JsonProperty("Email")]
        public string Email { get; set; }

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
    }
}
