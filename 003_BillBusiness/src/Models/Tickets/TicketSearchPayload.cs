using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Search info for the list of user's tickets
    /// </summary>
    public class TicketSearchPayload
    {
        /// <summary>
        /// Identifier of a magasin
        /// </summary>
        [JsonProperty("NoEmetteur")]
        public string IdMagasin { get; set; }

        /// <summary>
        /// Minimum date for the search (start date)
        /// </summary>
        [JsonProperty("DateDebut")]
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// The maximum date for the search (end date)
        /// </summary>
        [JsonProperty("DateFin")]
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// Filtering type for the search
        /// </summary>
        [JsonProperty("Type")]
        public FilterType? Filter { get; set; }
        /// <summary>
        /// With no JsonConverter, Newtonsoft writes this enum as its number, so the order of
        /// members is part of the wire format; add new ones only at the end.
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// Top5 is 0 and Garantie is 1.
            /// </summary>
            Top5,
            Garantie,
        }
    }
}
