/*
 * Reads one period of that history, bounded by start and end dates, with its list of movements.
 * DecagnottageHistoryResponse holds a list of these periods, and each period holds
 * DecagnottageHistoryOperationMoveResponse items.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Models.Compte.Cagnotte
{
    public class DecagnottageHistoryOperationResponse
    {
        [JsonProperty("DateDebutPeriode")]
        public DateTime StartDate { get; set; }
        
        [JsonProperty("DateFinPeriode")]
        public DateTime EndDate { get; set; }

        [JsonProperty("Mouvements")]
        public List<DecagnottageHistoryOperationMoveResponse> Movements { get; set; }

        public DecagnottageHistoryOperationResponse()
        {
        }
    }
}
