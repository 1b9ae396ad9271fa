/*
 * Holds one magasin's name and number as strings; both TicketsMagasin lists hold these.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    public class MagasinTicketItem
    {
        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }

        [JsonProperty("NoMagasin")]
        public string IdMagasin { get; set; }
    }
}
