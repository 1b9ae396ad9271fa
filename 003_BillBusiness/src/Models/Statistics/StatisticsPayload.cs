/*
 * Wraps a list of Statistic records under the single JSON key Stats.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Bill.Business.Models.Statistics
{
    public class StatisticsPayload
    {
        [JsonProperty("Stats")]
        public List<Statistic> Statistics { get; set; }
    }
}
