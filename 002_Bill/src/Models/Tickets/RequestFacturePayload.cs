/*
 * Builds an invoice request from account details, the ticket reference and the chosen article
 * lines; SetClientInfo fills the account part from a ClientInfo.
 */
using System.Collections.Generic;

using Bill.Models.Referentials;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class RequestFacturePayload
    {
        [JsonProperty("Coordonnees")]
        public RequestFactureAccountData AccountData { get; set; }

        [JsonProperty("Ticket")]
        public TicketPayload Ticket { get; set; }

        [JsonProperty("ArticlesAFacturer")]
        public List<ArticleFacture> FactureArticlesList { get; set; }

        /// <summary>
        /// Replaces AccountData with a new object on each call. The name joins first and last name
        /// with one space, so "A" and "B" give "A B", and a null FirstName gives " B". Number
        /// address, country and phone are not copied, and a null clientInto throws
        /// NullReferenceException.
        /// </summary>
        public void SetClientInfo(ClientInfo clientInto)
            => AccountData = new RequestFactureAccountData
                             {
                                 Name = $"{clientInto.FirstName} {clientInto.LastName}",
                                 Address = clientInto.RoadAddress,
                                 PostalCode = clientInto.PostalCode,
                                 City = clientInto.City,
                                 Email = clientInto.Email,
                             };
    }

    public class RequestFactureAccountData
    {
        [JsonProperty("Nom")]
        public string Name { get; set; }

        [JsonProperty("Adresse")]
        public string Address { get; set; }

        [JsonProperty("CodePostal")]
        public string PostalCode { get; set; }

        [JsonProperty("Commune")]
        public string City { get; set; }

        [JsonProperty("Mail")]
        public string Email { get; set; }
    }
}
