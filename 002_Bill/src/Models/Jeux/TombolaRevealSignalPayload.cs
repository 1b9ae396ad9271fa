/*
 * Request body that adds a game id under ID_JEU to GenericPayload.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class TombolaRevealSignalPayload : GenericPayload
    {
        #region Properties

        [JsonProperty(PropertyName = "ID_JEU")]
        public string IdGame { get; set; }

        #endregion
    }
}
