/*
 * Three models read a user's preference data from JSON. PreferencesResponse extends
 * GenericResponse and nests the contact optins and the notification optins, alongside a standby
 * flag.
 */
using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Business.Models.Preferences
{
    public class PreferenceNotificationsResponse
    {
        /// <summary>
        /// A missing key leaves these booleans false, so an absent value and a declined one look
        /// the same.
        /// </summary>
        [JsonProperty("OptinComm")]
        public bool HasOptinCommunication { get; set; }

        [JsonProperty("OptinJeux")]
        public bool HasOptinGames { get; set; }
    }

    public class PreferenceOptinsResponse
    {
        /// <summary>
        /// The contact fields sit beside the consent flags for SMS, mail and profiling.
        /// </summary>
        [JsonProperty("TelMobile")]
        public string MobilePhoneNumber { get; set; }

        [JsonProperty("Mail")]
        public string Email { get; set; }

        [JsonProperty("OptinSms")]
        public bool IsOptinSms { get; set; }

        [JsonProperty("OptinMail")]
        public bool IsOptinMail { get; set; }

        [JsonProperty("OptinProfilage")]
        public bool IsOptinProfilage { get; set; }
    }

    public class PreferencesResponse : GenericResponse
    {
        [JsonProperty("Optins")]
        public PreferenceOptinsResponse Optins { get; set; }

        [JsonProperty("InfosNotif")]
        public PreferenceNotificationsResponse NotificationPreferences { get; set; }

        /// <summary>
        /// Also false when MiseEnVeille is absent.
        /// </summary>
        [JsonProperty("MiseEnVeille")]
        public bool IsAutoStandByActivated { get; set; }
    }
}
