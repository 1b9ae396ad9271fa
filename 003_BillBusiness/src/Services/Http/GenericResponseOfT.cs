using Newtonsoft.Json;

namespace Bill.Business.Services.Http
{
    /// <summary>
    /// Server reply that carries its content under "DATA", next to the common fields.
    /// </summary>
    public class GenericResponse<T> : GenericResponse
    {
        [JsonProperty("DATA", NullValueHandling = NullValueHandling.Ignore)]
        public T Data { get; set; }
    }

    /// <summary>
    /// Reply to a call made with a checksum: CRC and TIMESTAMP_DONNEE tell the version of the data,
    /// so the cache keeps its copy when neither moved.
    /// </summary>
    public class GenericResponseWithCRC<T> : GenericResponse<T>
    {
        [JsonProperty("CRC")]
        public long CRC { get; set; }

        [JsonProperty("TIMESTAMP_DONNEE", NullValueHandling = NullValueHandling.Ignore)]
        public long? DataTimeStamp { get; set; }
    }

    /// <summary>
    /// Body common to the calls of the first service generation: the session token and the
    /// checksum and timestamp of the data the app already holds.
    /// </summary>
    public class GenericPayload
    {
        [JsonProperty("JETON", NullValueHandling = NullValueHandling.Ignore)]
        public string Token { get; set; }

        [JsonProperty("CRC")]
        public long CRC { get; set; }

        [JsonProperty("TIMESTAMP_DONNEE", NullValueHandling = NullValueHandling.Ignore)]
        public long? DataTimeStamp { get; set; }
    }
}
