/*
 * Request body sending the chosen Weko numbers as strings under NUMEROS.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoPayload : GenericPayload
    {
        #region Properties

        [JsonProperty(PropertyName = "NUMEROS")]
        public string[] Numbers { get; set; }

        #endregion
    }
}
