/*
 * Reads the login reply: the user's opt-in choices as an Optins object, plus the
 * EligiblePrimeTelechargement flag, alongside the GenericResponse fields.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using Bill.Business.Models.PCE;

namespace Bill.Models.Compte.Login
{
	public class LoginResponse : GenericResponse
    {
		[JsonProperty("Optins")]
		public Optins OptinPreferences { get; set; }

		[JsonProperty("EligiblePrimeTelechargement")]
		public bool IsEligiblePrimeTelechargement { get; set; }

		public LoginResponse()
        {
		}
	}
}
