/*
 * The numbers played on the current Weko grid, held as strings from NumerosJoues.
 */
using Newtonsoft.Json;

using Bill.Business.Services.Http;

namespace Bill.Business.Models.Jeux
{
    public class WekoGrid
    {
        [JsonProperty("NumerosJoues")]
        public string[] Numbers { get; set; }
    }
}
