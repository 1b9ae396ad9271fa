/*
 * Carries notification preference changes together with the user id, the push token and the
 * service code.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Preferences
{
    public class PrefrencesUpdatePayload
    {
        [JsonProperty("MobinautId")]
        public string MobinauteID { get; set; }

        /// <summary>
        /// Nullable flags keep "not set" apart from false; with default settings, Newtonsoft.Json
        /// still writes null for unset flags.
        /// </summary>
        [JsonProperty("OptinComm")]
        public bool? OptinCom { get; set; }

        [JsonProperty("OptinJeux")]
        public bool? OptinJeux { get; set; }

        [JsonProperty("NoJetonNotif")]
        public string TokenService { get; set; }

        [JsonProperty("CodeServiceNotif")]
        public string CodeService { get; set; }
    }
}
