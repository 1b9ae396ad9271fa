/*
 * LoginPayload adds an Optins object, holding an email under "Mail", to the inherited Hash, Date
 * and NoFid fields.
 */
using Newtonsoft.Json;
using Bill.Business.Services.Http;

namespace Bill.Business.Models.Compte.Login
{
    public class LoginOptins
    {
        [JsonProperty("Mail")]
        public string EMail { get; set; }

        public LoginOptins(string email)
        {
            EMail = email;
        }
    }
    
    public class LoginPayload : FidelitySecretCheckPayload
    {
        /// <summary>
        /// The hash is computed in the base constructor, before OptinPreferences can be set, so the
        /// opt-in data never enters it.
        /// </summary>
        public LoginPayload(string fidelityCardNumber, string fidelityCardPassword) : base(fidelityCardNumber, fidelityCardPassword)
        {
        }

        [JsonProperty("Optins")]
        public LoginOptins OptinPreferences { get; set; }
    }
}
