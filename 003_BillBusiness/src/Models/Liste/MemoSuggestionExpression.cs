/*
 * One suggested expression from a memo suggestion reply, read from sExp.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class MemoSuggestionExpression
    {
        [JsonProperty("sExp")]
        public string Expression { get; set; }
    }
}
