using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Response model for a list of tickets
    /// </summary>
    public class ListTicketResponse : GenericResponse
    {
        /// <summary>
        /// Tickets matching a search; null when the server omits "ListeTickets".
        /// </summary>
        [JsonProperty("ListeTickets")]
        public List<TicketItemResponse> ListTicket { get; set; }
    }
}
