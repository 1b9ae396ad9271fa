using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PCE
{
    /// <summary>
    /// Same consent keys as Optins, with EMAIL in place of TEL_MOBILE; OPTIN_PROFILAGE binds
    /// OptinProfilage.
    /// </summary>
    public class SetOptinPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "OPTIN_SMS")]
        public bool OptinSms { get; set; }

        [JsonProperty(PropertyName = "OPTIN_MAIL")]
        public bool OptinMail { get; set; }

        [JsonProperty(PropertyName = "OPTIN_PROFILAGE")]
        public bool OptinProfilage { get; set; }

        [JsonProperty(PropertyName = "EMAIL")]
        public string Email { get; set; }
    }
}
