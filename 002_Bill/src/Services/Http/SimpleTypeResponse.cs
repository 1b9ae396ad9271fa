/*
 * Adds one typed Data value to GenericResponse; a null Data is left out when serialized.
 */
using Newtonsoft.Json;

namespace Bill.Services.Http
{
    public class SimpleTypeResponse<T> : GenericResponse
    {
        [JsonProperty("Data", NullValueHandling = NullValueHandling.Ignore)]
        public T Data { get; set; }
    }
}
