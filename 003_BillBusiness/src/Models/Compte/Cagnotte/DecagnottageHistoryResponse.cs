/*
 * Deserialized history response whose "Debits" array fills Operations with one
 * DecagnottageHistoryOperationResponse per period.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.Cagnotte
{
    public class DecagnottageHistoryResponse : GenericResponse
    {
        [JsonProperty("Debits")]
        public List<DecagnottageHistoryOperationResponse> Operations { get; set; }
    }
}
