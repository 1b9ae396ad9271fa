/*
 * Deserialization target for the game list: GenericResponse fields plus the Jeux array.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class JeuAccessResponse : GenericResponse
    {
        [JsonProperty("Jeux")]
        public JeuResponse[] JeuxResponse { get; set; }
    }
}
