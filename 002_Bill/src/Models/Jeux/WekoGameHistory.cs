/*
 * JSON shape of one Weko draw result, plus two display strings derived from it.
 */
using System;
using Bill.Business.Resources;
using Bill.Utils.Extensions;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoGameHistory
    {
        [JsonProperty("JackpotRemporte")]
        public bool HasJackpot { get; set; }

        [JsonProperty("JoueurADesGains")]
        public bool HasWin { get; set; }

        [JsonProperty("GainJoueurNumerique")]
        public decimal Amount { get; set; }
        /// <summary>
        /// Recomputed on each read, with two decimals and the euro sign, through a project
        /// extension method.
        /// </summary>
        public string AmountFormatted => Amount.ToGalmetroPriceString(2, "€", false);

        [JsonProperty("Numeros")]
        public WekoHistoryNumber[] Numbers { get; set; }

        [JsonProperty("DateTirage")]
        public DateTime Date { get; set; }

        [JsonProperty("IdTirage")]
        public int Id { get; set; }

        /// <summary>
        /// Puts the long formatted draw date into the first placeholder of the localized
        /// Jeux_WekoGeneral_Date pattern.
        /// </summary>
        public string DateToDisplay => string.Format(TextResources.Jeux_WekoGeneral_Date, Date.ToFormattedLongDate(true, false));
    }
}
