/*
 * JSON shape of the last ticket summary: ticket number, store number and name, and the ticket's
 * date and time from DateHeure.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Home
{
    public class LastTicketResponse
    {
        [JsonProperty("DateHeure")]
        public DateTime Date { get; set; }

        [JsonProperty("NoTicket")]
        public string Id { get; set; }

        [JsonProperty("NoMagasin")]
        public string MagasinId { get; set; }

        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }
    }
}
