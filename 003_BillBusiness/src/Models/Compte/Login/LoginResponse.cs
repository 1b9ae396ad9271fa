/*
 * Deserialized login result that adds one eligibility flag, read from
 * "EligiblePrimeTelechargement", to GenericResponse.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.Login
{
    public class LoginResponse:GenericResponse
    {
        [JsonProperty("EligiblePrimeTelechargement")]
        public bool IsEligiblePrimeTelechargement { get; set; }

    }
}
