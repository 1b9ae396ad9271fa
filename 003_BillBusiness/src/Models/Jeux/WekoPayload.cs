/*
 * Request body sending the chosen Weko numbers as strings under Numeros.
 */
using Newtonsoft.Json;

using Bill.Business.Services.Http;

namespace Bill.Business.Models.Jeux
{
    public class WekoPayload
    {
        [JsonProperty("Numeros")]
        public string[] Numbers { get; set; }
    }
}
