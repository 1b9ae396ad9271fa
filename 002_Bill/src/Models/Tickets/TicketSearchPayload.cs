/*
 * Search criteria for tickets: the store, an optional date range and an optional filter.
 */
using System;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketSearchPayload
    {
        public enum FilterType
        {
            Top5 = 0,
            Garantie = 1,
        }

        [JsonProperty("NoEmetteur")]
        public string IdMagasin { get; set; }

        [JsonProperty("DateDebut")]
        public DateTime? DateStart { get; set; }

        [JsonProperty("DateFin")]
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// A nullable enum; Newtonsoft.Json writes it as its number by default, so Garantie is sent
        /// as 1.
        /// </summary>
        [JsonProperty("Type")]
        public FilterType? Filter { get; set; }
    }
}
