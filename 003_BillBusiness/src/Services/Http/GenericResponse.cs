/*
 * Models a server reply whose CR code, error message and error title come from JSON, each omitted
 * when null. The helper methods test the code against the fixed values 90, 91 and 100.
 */
using Newtonsoft.Json;

namespace Bill.Business.Services.Http
{
    public class GenericResponse
    {
        /// <summary>
        /// Server codes (CR) that callers test by name.
        /// </summary>
        public enum StatusCode
        {
            AdressMail_nonExistant = 50,
            AdressMail_Invalide = 51
        }

        /// <summary>
        /// IsSuccessful is excluded from JSON, so it stays false after deserialization until
        /// calling code sets it; IsSuccessfull only returns it.
        /// </summary>
        [JsonIgnore]
        public bool IsSuccessful { get; set; }


        [JsonProperty("CR", NullValueHandling = NullValueHandling.Ignore)]
        public int? Code { get; set; }

        [JsonProperty("MSGERR", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorMsg { get; set; }

        [JsonProperty("TITRE_ERR", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorTitle { get; set; }

        public bool HasTechnicalServerError()
        {
            // A missing CR code makes this and the other code checks return false.
            return Code.HasValue && Code.Value == 90;
        }

        public bool HasOtherTechnicalServerError()
        {
            return Code.HasValue && Code.Value == 91;
        }

        public bool IsInMaintenance()
        {
            return Code.HasValue && Code.Value == 100;
        }

        public bool IsSuccessfull()
        {
            return IsSuccessful;
        }
    }
}
