/*
 * Deserialized gift card entry holding the initial and remaining balances as decimals, a validity
 * date, and the card number exposed as Barcode.
 */
using Bill.Business.Resources;
using Newtonsoft.Json;
using System;

namespace Bill.Business.Models.CarteCadeau
{
    public class CarteCadeauItemResponse
    {
        [JsonProperty("SoldeInitial")]
        public decimal SoldeOrigin { get; set; }

        [JsonProperty("SoldeRestant")]
        public decimal SoldeRestant { get; set; }

        [JsonProperty("DateValidite")]
        public DateTime DateValidite { get; set; }

        [JsonProperty("NumeroCarte")]
        public string Barcode { get; set; }
    }
}
