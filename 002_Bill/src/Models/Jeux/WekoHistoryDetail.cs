/*
 * Maps the detail of one Weko draw: drawn and played numbers, win flags, gain and result rows,
 * with a display date and two derived flags.
 */
using System;
using System.Linq;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Utils.Extensions;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoHistoryDetail
    {
        #region Properties

        [JsonProperty("ID_TIRAGE")]
        public int Id { get; set; }

        [JsonProperty("DATE_TIRAGE")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Uses the same date formatting as WekoHistory, but with the detail resource string.
        /// </summary>
        public string DateToDisplayDetail => string.Format(TextResources.Jeux_WekoDetail_Date,Date.ToFormattedLongDate(true, false));

        [JsonProperty("NUMEROS_TIRES")]
        public WekoHistoryNumber[] Numbers { get; set; }

        [JsonProperty("A_JOUE")]
        public bool HasPlayed { get; set; }

        /// <summary>
        /// True only when the player took part and neither win flag is set, so a player who did not
        /// play never counts as losing.
        /// </summary>
        public bool HasLoose => HasPlayed && !HasWin && !HasWinJackpot;

        [JsonProperty("NUMEROS_JOUES")]
        public WekoHistoryNumber[] UserNumbers { get; set; }

        [JsonProperty("EST_GAGNANT")]
        public bool HasWin { get; set; }

        [JsonProperty("EST_GAGNANT_AU_JACKPOT")]
        public bool HasWinJackpot { get; set; }

        [JsonProperty("GAINS_ATTRIBUES")]
        public bool VouchersDistributed { get; set; }

        [JsonProperty("GAIN")]
        public string Amount { get; set; }

        [JsonProperty("RESULTATS")]
        public WekoHistoryDetailResult[] Results { get; set; }

        [JsonProperty("A_RETIRER_EN_MAGASIN")]
        public bool HasToCollectInStore { get; set; }

        /// <summary>
        /// False for a null array as well as an empty one, so views can test it before reading
        /// Results.
        /// </summary>
        public bool HasResults => Results != null && Results.Any();

        #endregion
    }
}
