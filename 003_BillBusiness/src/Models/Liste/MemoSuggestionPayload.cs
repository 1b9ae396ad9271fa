/*
 * Request body for memo suggestions, holding the session token and the expression to get
 * suggestions for, serialized as sToken and sExp.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class MemoSuggestionPayload
    {
        [JsonProperty("sToken")]
        public string Token { get; set; }

        [JsonProperty("sExp")]
        public string Expression { get; set; }

        /// <summary>
        /// Both values are stored as given, and null is not rejected.
        /// </summary>
        public MemoSuggestionPayload(string token, string expression)
        {
            Token = token;
            Expression = expression;
        }
    }
}
