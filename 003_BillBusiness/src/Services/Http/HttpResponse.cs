/*
 * Holds a raw HTTP reply; IsSuccessfull is true only for status codes 200 to 299.
 */
using Newtonsoft.Json;

namespace Bill.Business.Services.Http
{
    public class HttpResponse
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public byte[] Content { get; set; }
        public bool IsSuccessfull => StatusCode >= 200 && StatusCode < 300;
    }
}
