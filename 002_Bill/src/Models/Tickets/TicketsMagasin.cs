/*
 * Lists the stores offered for ticket lookup in two groups, recently visited and others, each
 * entry holding a store name and number.
 */
using System.Collections.Generic;

using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketsMagasin : GenericResponse
    {
        [JsonProperty("DerniersVisites")]
        public List<MagasinTicketItem> LastVisitedMagasinList { get; set; }

        /// <summary>
        /// Either list is null when its key is missing.
        /// </summary>
        [JsonProperty("AutreMagasin")]
        public List<MagasinTicketItem> OtherMagasinList { get; set; }
    }

    public class MagasinTicketItem
    {
        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }

        [JsonProperty("NoMagasin")]
        public string IdMagasin { get; set; }
    }
}
