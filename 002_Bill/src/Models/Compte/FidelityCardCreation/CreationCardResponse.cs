/*
 * Reads the number of the newly created loyalty card from NoCarteFid, alongside the
 * GenericResponse fields.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Compte.FidelityCardCreation
{
    public class CreationCardResponse : GenericResponse
    {
        [JsonProperty("NoCarteFid")]
        public string FidelityNumber { get; set; }

        public CreationCardResponse()
        {
        }
    }
}
