/*
 * Response telling whether the tombola draw has happened, in the flag mapped from EstTire.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Jeux
{
    public class TombolaEstTirerResponse : GenericResponse
    {
        [JsonProperty("EstTire")]
        public bool EstTire { get; set; }
    }
}
