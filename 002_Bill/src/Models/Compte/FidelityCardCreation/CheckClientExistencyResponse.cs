/*
 * Reads the server's answer on whether the client exists; if ClientExiste is absent,
 * IsExistingClient stays false.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Compte.FidelityCardCreation
{
    public class CheckClientExistencyResponse : GenericResponse
    {
        [JsonProperty("ClientExiste")]
        public bool IsExistingClient { get; set; }

        public CheckClientExistencyResponse()
        {
        }
    }
}
