/*
 * Refers to a ticket by its ticket number, store number and date.
 */
using System;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketPayload
    {
        [JsonProperty("NoTicket")]
        public string IdTicket { get; set; }

        [JsonProperty("NoMagasin")]
        public string IdMagasin { get; set; }

        /// <summary>
        /// Not nullable, so an unset date is sent as DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateTicket")]
        public DateTime DateTicket { get; set; }
    }
}
