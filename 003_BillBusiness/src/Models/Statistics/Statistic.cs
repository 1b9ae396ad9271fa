/*
 * Records one day's use of a service module, under its JSON field names.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Statistics
{
    public class Statistic
    {
        [JsonProperty("CodeStatService")]
        public string ModuleName { get; set; }
        [JsonProperty("Jour")]
        public DateTime Date { get; set; }
    }
}
