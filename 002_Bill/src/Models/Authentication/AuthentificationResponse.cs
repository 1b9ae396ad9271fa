/*
 * Reads the authentication reply: the ReferentialsResponse fields plus the token the server
 * returns under JETON.
 */
using Bill.Business.Models.Referentials;
using Newtonsoft.Json;

namespace Bill.Business.Models.Authentication
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AuthentificationResponse : ReferentialsResponse
    {
        [JsonProperty("JETON")]
        public string Token { get; set; }

        public AuthentificationResponse()
        {
        }
    }
}
