/*
 * One number of a Weko draw or grid, with the EST_MARQUE flag saying whether it is marked.
 */
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoHistoryNumber
    {
        #region Properties

        [JsonProperty("VALEUR")]
        public int Value { get; set; }

        [JsonProperty("EST_MARQUE")]
        public bool IsCorrect { get; set; }

        #endregion
    }
}
