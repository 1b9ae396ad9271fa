/*
 * One past draw of the Weko game in the history list. It holds the jackpot and win flags, the
 * amount won, the drawn numbers and the draw date and id. Two read-only properties format the
 * amount through ToGalmetroPriceString and the date through a localized template, and neither is
 * filled by deserialization.
 */
using System;

using Newtonsoft.Json;

using Bill.Business.Services.Http;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.Business.Models.Jeux
{
    public class WekoGameHistory
    {
        [JsonProperty("JackpotRemporte")]
        public bool HasJackpot { get; set; }

        [JsonProperty("JoueurADesGains")]
        public bool HasWin { get; set; }

        [JsonProperty("GainJoueurNumerique")]
        public decimal Amount { get; set; }

        public string AmountFormatted => 
            Amount.ToGalmetroPriceString();

        [JsonProperty("Numeros")]
        public WekoHistoryNumber[] Numbers { get; set; }

        [JsonProperty("DateTirage")]
        public DateTime Date { get; set; }

        [JsonProperty("IdTirage")]
        public int Id { get; set; }

        /// <summary>
        /// Inserts the long date, with nameDay set to true, into the Jeux_WekoGeneral_Date template
        /// from TextResources.
        /// </summary>
        public string DateToDisplay =>
            string.Format(TextResources.Jeux_WekoGeneral_Date, Date.ToFormattedLongDate(nameDay:true));
    }
}
