/*
 * Reads a gain as a decimal value, an integer advantage type and a date. Mouvements holds more
 * entries of this same type, so gains can nest to any depth and each level is read the same way.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Models.Compte.Cagnotte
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
