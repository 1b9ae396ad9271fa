/*
 * Request body extending GenericPayload with the mobinaute id, two opt-in values, and a
 * notification token and service code, each sent as a string under its upper-case JSON key.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.DeviceParameters
{
    public class DeviceParametersPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "MOBINAUT_ID")]
        public string MobinauteID { get; set; }

        [JsonProperty(PropertyName = "OPTIN_COMM")]
        public string OptinCom { get; set; }

        [JsonProperty(PropertyName = "OPTIN_JEUX")]
        public string OptinJeux { get; set; }

        /// <summary>
        /// TokenService is sent under NO_JETON_NOTIF, so the property name and the JSON key differ.
        /// </summary>
        [JsonProperty(PropertyName = "NO_JETON_NOTIF")]
        public string TokenService { get; set; }

        [JsonProperty(PropertyName = "CODE_SERVICE_NOTIF")]
        public string CodeService { get; set; }
    }
}
