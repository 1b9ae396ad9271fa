/*
 * Receipt list response. Each TicketItemResponse names the store and concept and gives the
 * purchase date, amounts as strings, and counts of invoices and warranties.
 */
using System;
using System.Collections.Generic;

using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class ListTicketResponse : GenericResponse
    {
        [JsonProperty("ListeTickets")]
        public List<TicketItemResponse> ListTicket { get; set; }
    }

    public class TicketItemResponse
    {
        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }

        [JsonProperty("NoMagasin")]
        public string IdMagasin { get; set; }

        [JsonProperty("Id")]
        public string IdTicket { get; set; }

        [JsonProperty("LibelleConcept")]
        public string ConceptName { get; set; }

        [JsonProperty("UrlIconeConcept")]
        public string UrlConcept { get; set; }

        /// <summary>
        /// Not nullable, so a missing Date becomes DateTime.MinValue.
        /// </summary>
        [JsonProperty("Date")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Amount and saving keep the server's text, with no parsing or currency handling here.
        /// </summary>
        [JsonProperty("Montant")]
        public string Montant { get; set; }

        [JsonProperty("Economie")]
        public string Economie { get; set; }

        /// <summary>
        /// Counts default to 0 when their keys are absent.
        /// </summary>
        [JsonProperty("NombreFacturation")]
        public int FactureCount { get; set; }

        [JsonProperty("NombreGarantie")]
        public int GarantieCount { get; set; }
    }
}
