/*
 * Builds a login request body: the constructor passes the card number and password to the base
 * payload, and AddPCEParameters optionally adds an email and opt-in flags.
 */
using Newtonsoft.Json;
using Bill.Business.Models.PCE;

namespace Bill.Models.Compte.Login
{
    public class LoginPayload : FidelitySecretCheckPayload
    {
        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("Optins")]
        public Optins OptinPreferences { get; set; }

        public LoginPayload(string fidelityCardNumber, string fidelityCardPassword) : base(fidelityCardNumber, fidelityCardPassword)
        {
        }

        /// <summary>
        /// Overwrites any earlier email and opt-ins; if it is never called, both properties stay
        /// null.
        /// </summary>
        public void AddPCEParameters(string email, bool optinSms, bool optinMail, bool optinCom)
        {
            Email = email;
            OptinPreferences = new Optins { OptinSms = optinSms, OptinMail = optinMail, OptinCom = optinCom };
        }
    }
}
