/*
 * Reply to a suggestion request, with the status block under objCR and the suggested expressions
 * under objExpSug. Either one stays null when its key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Liste
{

    public class MemoSuggestionResult
    {
        [JsonProperty("objCR")]
        public MemoRequestStatus Status { get; set; }

        [JsonProperty("objExpSug")]
        public List<MemoSuggestionExpression> Suggestions { get; set; }
    }
}
