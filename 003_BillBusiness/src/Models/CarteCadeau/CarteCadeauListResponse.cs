/*
 * Deserialized gift card summary: the overall balance from "Soldetotal", plus each card as a
 * CarteCadeauItemResponse in CarteCadeauList.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.CarteCadeau
{
    public class CarteCadeauListResponse : GenericResponse
    {
        [JsonProperty("Soldetotal")]
        public decimal Solde { get; set; }

        [JsonProperty("CartesCadeau")]
        public List<CarteCadeauItemResponse> CarteCadeauList { get; set; }
    }
}
