/*
 * Reads one gift card: its starting and remaining balances as decimals, its validity date and its
 * card number, which is kept in Barcode.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.CarteCadeau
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
