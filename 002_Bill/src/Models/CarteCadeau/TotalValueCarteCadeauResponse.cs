/*
 * Reads the combined gift card balance as a decimal, together with the DateRecuperation time the
 * server reports.
 */
using System;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.CarteCadeau
{
    public class TotalValueCarteCadeauResponse : GenericResponse
    {
        [JsonProperty("Solde")]
        public decimal Total { get; set; }

        [JsonProperty("DateRecuperation")]
        public DateTime LastUpdate { get; set; }
    }
}
