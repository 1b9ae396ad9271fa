using Bill.Business.Models.Referentials;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Modele pour la demande de facturation
    /// </summary>
    public class RequestFacturePayload
    {
        /// <summary>
        /// Informations du client
        /// </summary>
        [JsonProperty("Coordonnees")]
        public RequestFactureAccountData AccountData { get; set; }

        /// <summary>
        /// Informations du ticket
        /// </summary>
        [JsonProperty("Ticket")]
        public TicketPayload Ticket { get; set; }

        /// <summary>
        /// Liste des articles du ticket à facturer
        /// </summary>
        [JsonProperty("ArticlesAFacturer")]
        public List<ArticleFacture> FactureArticlesList { get; set; }

        /// <summary>
        /// Replaces AccountData wholesale. Name joins first and last name with one space, so
        /// "Marie" and "Dupont" give "Marie Dupont", and a null part leaves a stray space. A null
        /// clientInto throws.
        /// </summary>
        public void SetClientInfo(ClientInfo clientInto)
        {
            // Only these five fields are copied; any other client details are not sent with the
            // request.
            AccountData = new RequestFactureAccountData
            {
                Name = clientInto.FirstName + " " + clientInto.LastName,
                Address = clientInto.RoadAddress,
                PostalCode = clientInto.PostalCode,
                City = clientInto.City,
                Email = clientInto.Email
            };
        }
    }
}
