using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// The magasin list of tickets for the current user
    /// </summary>
    public class TicketsMagasin : GenericResponse
    {
        /// <summary>
        /// Shops the user visited most recently.
        /// </summary>
        [JsonProperty("DerniersVisites")]
        public List<MagasinTicketItem> LastVisitedMagasinList { get; set; }

        /// <summary>
        /// Shops with tickets that are not in the recent list.
        /// </summary>
        [JsonProperty("AutreMagasin")]
        public List<MagasinTicketItem> OtherMagasinList { get; set; }
    }
}
