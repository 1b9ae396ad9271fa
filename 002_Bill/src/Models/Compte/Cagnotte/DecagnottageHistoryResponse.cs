/*
 * Top of the debit history: the Debits key yields a list of periods, each with its own movements,
 * alongside the GenericResponse fields.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Compte.Cagnotte
{
    public class DecagnottageHistoryResponse : GenericResponse
    {
        [JsonProperty("Debits")]
        public List<DecagnottageHistoryOperationResponse> Operations { get; set; }

        public DecagnottageHistoryResponse()
        {
        }
    }
}
