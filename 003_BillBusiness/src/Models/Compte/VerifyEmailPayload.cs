/*
 * Request body carrying one email address under the key "Email".
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte
{
    public class VerifyEmailPayload
    {
        [JsonProperty("Email")]
        public string Email { get; set; }
    }
}
