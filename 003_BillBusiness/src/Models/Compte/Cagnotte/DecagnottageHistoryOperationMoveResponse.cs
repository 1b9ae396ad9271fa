/*
 * One movement within a history period: its date, and a value kept as the raw string received.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.Cagnotte
{
    public class DecagnottageHistoryOperationMoveResponse
    {
        [JsonProperty("Date")]
        public DateTime Date { get; set; }

        [JsonProperty("Valeur")]
        public string Value { get; set; }
    }
}
