/*
 * Reads one debit movement of the loyalty balance history: its date and its value, kept as the
 * text the server sends.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Compte.Cagnotte
{
    public class DecagnottageHistoryOperationMoveResponse
    {
        [JsonProperty("Date")]
        public DateTime Date { get; set; }

        [JsonProperty("Valeur")]
        public string Value { get; set; }

        public DecagnottageHistoryOperationMoveResponse()
        {
        }
    }
}
