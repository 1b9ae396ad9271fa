/*
 * Server reply listing queue tickets and queues, plus three optional timing settings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Models.FileAttente
{
    public class FilesAndTicketResponse
    {
        [JsonProperty("TICKETS")]
        public List<TicketFileAttente> TicketsFilleAttente { get; set; }

        [JsonProperty("FILES")]
        public List<RayonFileAttente> FileAttente { get; set; }

        /// <summary>
        /// Nullable, so an absent key stays null instead of becoming zero; the same holds for the
        /// two values below.
        /// </summary>
        [JsonProperty("RAFRAICHISSEMENT_SECONDES")]
        public int? RefreshTimingSeconds { get; set; }

        [JsonProperty("VALIDITE_TICKET_MINUTES")]
        public int? ValidityTicketMinutes { get; set; }

        [JsonProperty("TEMPO_TICKET_APPELE_SECONDES")]
        public int? TempoTicketAppeleSeconds { get; set; }
    }
}
