/*
 * Identifies one ticket by number, magasin and date; RequestFacturePayload embeds it under the
 * JSON key Ticket.
 */
using Newtonsoft.Json;
using System;

namespace Bill.Business.Models.Tickets
{
    public class TicketPayload
    {
        [JsonProperty("NoTicket")]
        public string IdTicket { get; set; }
        [JsonProperty("NoMagasin")]
        public string IdMagasin { get; set; }
        [JsonProperty("DateTicket")]
        public DateTime DateTicket { get; set; }
    }
}
