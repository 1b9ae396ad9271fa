/*
 * Deserialized total balance as a decimal, with the time it was retrieved, added to the
 * GenericResponse fields.
 */
using Newtonsoft.Json;
using System;
using Bill.Business.Services.Http;

namespace Bill.Business.Models.CarteCadeau
{
    public class TotalValueCarteCadeauResponse:GenericResponse
    {
        [JsonProperty("Solde")]
        public Decimal Total { get; set; }

        [JsonProperty("DateRecuperation")]
        public DateTime LastUpdate { get; set; }
    }
}
