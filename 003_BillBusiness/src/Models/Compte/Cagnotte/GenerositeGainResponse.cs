/*
 * Deserialized gain entry with a decimal value, an integer type code and a date; its "Mouvements"
 * list holds entries of the same type, so details can nest to any depth.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.Cagnotte
{
    public class GenerositeGainResponse
    {
        [JsonProperty("Valeur")]
        public decimal Value { get; set; }

        [JsonProperty("TypeAvantage")]
        public int IdValue { get; set; }

        [JsonProperty("Mouvements")]
        public List<GenerositeGainResponse> DetailsGainList { get; set; }

        [JsonProperty("Date")]
        public DateTime DateParcoursGagnant { get; set; }

    }
}
