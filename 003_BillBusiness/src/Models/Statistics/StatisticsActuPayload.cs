/*
 * Pairs the integer IdActu identifier with a day, serialized under French JSON names.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Statistics
{
    public class StatisticsActuPayload
    {
        [JsonProperty("IdActualite")]
        public int IdActu { get; set; }
        [JsonProperty("Jour")]
        public DateTime DateStat { get; set; }
    }
}
