/*
 * Reads the loyalty card summary: the balance as a decimal, two labels for it, the point counter
 * lines with a flag for showing them, and the list of gains, each of which can nest further gains.
 */
using System.Collections.Generic;
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Compte.Cagnotte
{
    public class SoldesCarteResponse : GenericResponse
    {
        [JsonProperty("SoldeCarteFidelite")]
        public decimal FidelityAmount { get; set; }

        [JsonProperty("LabelSoldeCarteFidelite")]
        public string FidelityCardAmountLabel { get; set; }

        [JsonProperty("LabelSoldeCarteFideliteHl")]
        public string FidelityCardAmountOfflineLabel { get; set; }

        /// <summary>
        /// Read from its own key, separately from CompteurDePoints; if the key is missing, it stays
        /// false.
        /// </summary>
        [JsonProperty("AfficherCompteurDePoints")]
        public bool AreFidelityCardPointsVisible { get; set; }

        [JsonProperty("CompteurDePoints")]
        public List<string> FidelityCardPoints { get; set; }

        [JsonProperty("Generosite")]
        public List<GenerositeGainResponse> GenerositeGainList { get; set; }
    }
}
