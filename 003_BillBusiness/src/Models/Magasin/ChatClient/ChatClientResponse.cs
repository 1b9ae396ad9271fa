/*
 * Chat client reply that extends GenericResponse with the single Url sent by the server.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin.ChatClient
{
    using Bill.Business.Services.Http;

    public class ChatClientResponse : GenericResponse
    {
        [JsonProperty("Url")]
        public string Url { get; set; }
    }
}
