using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Represente un élément dans une liste de tickets (list activity)
    /// </summary>
    public class TicketItemResponse
    {
        /// <summary>
        /// Nom du magasin
        /// </summary>
        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }

        /// <summary>
        /// identifiant du magasin
        /// </summary>
        [JsonProperty("NoMagasin")]
        public string IdMagasin { get; set; }

        /// <summary>
        /// Identifiant du ticket
        /// </summary>
        [JsonProperty("Id")]
        public string IdTicket { get; set; }

        /// <summary>
        /// Nom du concept (catégorie du môagasin)
        /// </summary>
        [JsonProperty("LibelleConcept")]
        public string ConceptName { get; set; }

        /// <summary>
        /// Url de l'icone d'affichage du concept
        /// </summary>
        [JsonProperty("UrlIconeConcept")]
        public string UrlConcept { get; set; }

        /// <summary>
        /// Date du ticket
        /// </summary>
        [JsonProperty("Date")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Montant du ticket
        /// </summary>
        [JsonProperty("Montant")]
        public string Montant { get; set; }

        /// <summary>
        /// Montant économisé sur le ticket
        /// </summary>
        [JsonProperty("Economie")]
        public string Economie { get; set; }

        /// <summary>
        /// Nombre de factures attachées au ticket
        /// </summary>
        [JsonProperty("NombreFacturation")]
        public int FactureCount { get; set; }

        /// <summary>
        /// Nombre d'articles contenant des garanties sur le ticket
        /// </summary>
        [JsonProperty("NombreGarantie")]
        public int GarantieCount { get; set; }
    }
}
