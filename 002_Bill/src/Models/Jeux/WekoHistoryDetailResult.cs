/*
 * One result row of a draw: the winner count, the gain amount and the NB_NUMEROS_GAGNANTS count.
 */
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoHistoryDetailResult
    {
        #region Properties

        [JsonProperty("NB_GAGNANTS")]
        public int WinnersCount { get; set; }

        [JsonProperty("MONTANT_GAIN")]
        public string Amount { get; set; }

        [JsonProperty("NB_NUMEROS_GAGNANTS")]
        public int NbNumber { get; set; }

        #endregion
    }
}
