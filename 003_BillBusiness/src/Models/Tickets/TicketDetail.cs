using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Modele contenant le détail d'un ticket
    /// </summary>
    public class TicketDetail : GenericResponse
    {
        /// <summary>
        /// Nom du magasin
        /// </summary>
        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }

        /// <summary>
        /// Montant total du ticket
        /// </summary>
        [JsonProperty("Montant")]
        public string Total { get; set; }

        /// <summary>
        /// Montant des réductions obtenues sur le ticket
        /// </summary>
        [JsonProperty("MontantReduction")]
        public double TotalReduction { get; set; }

        /// <summary>
        /// Montant des articles contenant des garanties prolongées
        /// </summary>
        [JsonProperty("MontantTel")]
        public double TotalTEL { get; set; }

        /// <summary>
        /// HTML du ticket
        /// </summary>
        [JsonProperty("TicketPapier")]
        public string TicketHtml { get; set; }

        /// <summary>
        /// Whether the server allows an invoice to be requested for this ticket.
        /// </summary>
        [JsonProperty("TicketFacturable")]
        public bool IsFacturable { get; set; }

        /// <summary>
        /// Invoices already issued for this ticket; each Id can be used as NumeroFacture in a
        /// duplicata request.
        /// </summary>
        [JsonProperty("Factures")]
        public List<TicketFacture> FactureList { get; set; }

        /// <summary>
        /// La liste des articles du ticket
        /// </summary>
        [JsonProperty("ArticlesFactures")]
        public List<ArticleFacture> FactureArticlesList { get; set; }
    }
}
