using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.FileAttente
{
    /// <summary>
    /// Same shape as CancelFileTicketPayload, adding only ID_TICKET.
    /// </summary>
    public class ValidateFileTicketPayload : GenericPayload
    {
        [JsonProperty("ID_TICKET")]
        public string IdTicket { get; set; }
    }
}
