/*
 * One history period, with start and end dates bounding its movements, each read from "Mouvements"
 * as a DecagnottageHistoryOperationMoveResponse.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.Cagnotte
{
    public class DecagnottageHistoryOperationResponse
    {
        [JsonProperty("DateDebutPeriode")]
        public DateTime StartDate { get; set; }

        [JsonProperty("DateFinPeriode")]
        public DateTime EndDate { get; set; }

        [JsonProperty("Mouvements")]
        public List<DecagnottageHistoryOperationMoveResponse> Movements { get; set; }
    }
}
