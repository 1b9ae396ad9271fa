/*
 * Holds the loyalty-card balance block that ReferentialClient binds from its "SoldeFid" key. The
 * stored values come straight from JSON, while the two JsonIgnore properties are computed at each
 * read and never serialized.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Utils.Extensions;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    public class FidelityInfo : GenericResponse
    {
        [JsonProperty("SoldeCarteFidelite")]
        public decimal FidelityAmountDigital { get; set; }

        /// <summary>
        /// Formatted at each get from the decimal balance through ToGalmetroPriceString with 2 and
        /// "€", so it always follows the current balance.
        /// </summary>
        [JsonIgnore]
        public string FidelityAmountFormatted { get => FidelityAmountDigital.ToGalmetroPriceString(2, "€"); }

        [JsonProperty("LabelSoldeCarteFidelite")]
        public string FidelityCardAmountLabel { get; set; }

        [JsonProperty("LabelSoldeCarteFideliteHl")]
        public string FidelityCardAmountOfflineLabel { get; set; }

        [JsonProperty("AfficherCompteurDePoints")]
        public bool DisplayFidelityCardPoints { get; set; }

        [JsonProperty("CompteurDePoints")]
        public List<string> FidelityCardPoints { get; set; }

        [JsonProperty("Generosite")]
        public List<GenerositeGainResponse> GenerositeGainList { get; set; }

        /// <summary>
        /// Reads the local clock at every access, so two reads around New Year can differ.
        /// </summary>
        [JsonIgnore]
        public int CurrentYear { get => DateTime.Now.Year; }
    }
}
