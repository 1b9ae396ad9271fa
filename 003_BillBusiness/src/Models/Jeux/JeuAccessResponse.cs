/*
 * Response model whose JSON "Jeux" array fills JeuxResponse, alongside GenericResponse's members.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Jeux
{
    public class JeuAccessResponse : GenericResponse
    {
        [JsonProperty("Jeux")]
        public JeuResponse[] JeuxResponse { get; set; }
    }
}
