/*
 * Adds the server's version string to the common GenericResponse fields.
 */
using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Business.Models.Preferences
{
    public class ServerVersionResponse : GenericResponse
    {
        [JsonProperty("Version")]
        public string Version { get; set; }
    }
}
