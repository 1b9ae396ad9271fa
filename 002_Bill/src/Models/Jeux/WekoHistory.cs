/*
 * Maps one past Weko draw for the history list: jackpot and win flags, the player's gain, the
 * drawn numbers and the draw date.
 */
using System;
using Bill.Business.Models.Jeux;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Utils.Extensions;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoHistory
    {
        #region Properties

        [JsonProperty("JACKPOT_REMPORTE")]
        public bool HasJackpot { get; set; }

        [JsonProperty("JOUEUR_A_DES_GAINS")]
        public bool HasWin { get; set; }

        [JsonProperty("GAIN_JOUEUR")]
        public string Amount { get; set; }

        [JsonProperty("NUMEROS")]
        public WekoHistoryNumber[] Numbers { get; set; }

        [JsonProperty("DATE_TIRAGE")]
        public DateTime Date { get; set; }

        [JsonProperty("ID_TIRAGE")]
        public int Id { get; set; }

        /// <summary>
        /// Places the date, formatted by ToFormattedLongDate(true, false), into the
        /// Jeux_WekoGeneral_Date resource format.
        /// </summary>
        public string DateToDisplay => string.Format(TextResources.Jeux_WekoGeneral_Date,Date.ToFormattedLongDate(true, false));

        #endregion
    }
}
