/*
 * Detail of one Weko draw: the drawn numbers, the user's numbers, win and jackpot flags, the
 * amount and per-tier results. HasLoose, HasResults and the formatted amount and date are computed
 * from those fields, and none has a setter. WekoHistoryDetailResult gives one results tier, with
 * the winner count, the amount as text and the count of matched numbers.
 */
using System;

using Newtonsoft.Json;

using Bill.Business.Services.Http;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.Business.Models.Jeux
{
    public class WekoHistoryDetail : GenericResponse
    {
        [JsonProperty("IdTirage")]
        public int Id { get; set; }

        [JsonProperty("DateTirage")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Uses the Jeux_WekoDetail_Date template, not the one used by the history list.
        /// </summary>
        public string DateToDisplayDetail =>
            string.Format(TextResources.Jeux_WekoDetail_Date, Date.ToFormattedLongDate(nameDay: true));

        [JsonProperty("NumeroTires")]
        public WekoHistoryNumber[] Numbers { get; set; }

        [JsonProperty("AJoue")]
        public bool HasPlayed { get; set; }
        /// <summary>
        /// True only when the user played and neither win flag is set. For example, played with
        /// HasWin false and HasWinJackpot true gives false, and not played gives false.
        /// </summary>
        public bool HasLoose => HasPlayed && !HasWin && !HasWinJackpot;

        [JsonProperty("NumerosJoues")]
        public WekoHistoryNumber[] UserNumbers { get; set; }

        [JsonProperty("EstGagnant")]
        public bool HasWin { get; set; }

        [JsonProperty("EstGagnantAuJackpot")]
        public bool HasWinJackpot { get; set; }

        [JsonProperty("GainsAttribues")]
        public bool VouchersDistributed { get; set; }

        [JsonProperty("GainNumerique")]
        public decimal Amount { get; set; }

        public string AmountFormatted =>
            Amount.ToGalmetroPriceString();

        [JsonProperty("Resultats")]
        public WekoHistoryDetailResult[] Results { get; set; }

        [JsonProperty("ARetirerEnMagasin")]
        public bool HasToCollectInStore { get; set; }

        /// <summary>
        /// False for both a null Results array and an empty one.
        /// </summary>
        public bool HasResults => 
            Results != null && Results.Length > 0;
    }

    public class WekoHistoryDetailResult
    {
        [JsonProperty("NbGagnants")]
        public int WinnersCount { get; set; }

        /// <summary>
        /// A string here, unlike the decimal amounts elsewhere, so the value is displayed as
        /// received.
        /// </summary>
        [JsonProperty("MontantGain")]
        public string Amount { get; set; }

        [JsonProperty("NbNumerosGagnants")]
        public int NbNumber { get; set; }
    }
}
