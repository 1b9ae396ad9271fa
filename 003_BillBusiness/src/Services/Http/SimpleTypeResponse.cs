/*
 * GenericResponse with a typed Data payload mapped to the JSON "Data" property, which is omitted
 * when null.
 */
using Newtonsoft.Json;

namespace Bill.Business.Services.Http
{
    public class SimpleTypeResponse<T> : GenericResponse
    {
        public SimpleTypeResponse()
        {
        }

        [JsonProperty("Data", NullValueHandling = NullValueHandling.Ignore)]
        public T Data { get; set; }

    }
}
