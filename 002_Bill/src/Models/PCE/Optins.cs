/*
 * Consent flags for SMS, mail and the OPTIN_PROFILAGE key, plus a mobile number, as read from
 * JSON.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.PCE
{
    public class Optins
    {
        [JsonProperty(PropertyName = "OPTIN_SMS")]
        public bool OptinSms { get; set; }

        [JsonProperty(PropertyName = "OPTIN_MAIL")]
        public bool OptinMail { get; set; }

        /// <summary>
        /// Bound to OPTIN_PROFILAGE under the name OptinCom.
        /// </summary>
        [JsonProperty(PropertyName = "OPTIN_PROFILAGE")]
        public bool OptinCom { get; set; }

        [JsonProperty(PropertyName = "TEL_MOBILE")]
        public string PhoneNumber { get; set; }
    }
}
