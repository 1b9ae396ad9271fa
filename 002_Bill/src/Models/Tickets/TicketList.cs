/*
 * Describes a store's ticket data read from JSON: Newtonsoft fills each property from the
 * uppercase key named in its JsonProperty attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketList
    {
        [JsonProperty("NOM_MAGASIN")]
        public string StoreName { get; set; }

        [JsonProperty("NO_MAGASIN")]
        public string StoreId { get; set; }

        [JsonProperty("DUPLICATA_DISPONIBLE")]
        public bool BillCopyAvailable { get; set; }

        [JsonProperty("NB_JOURS_CONSERVATION")]
        public int TicketsDaysofHistory { get; set; }

        /// <summary>
        /// Newtonsoft leaves this null when the TICKETS key is missing from the JSON, so callers
        /// should check before iterating.
        /// </summary>
        [JsonProperty("TICKETS")]
        public List<Ticket> Tickets { get; set; }
    }
}
