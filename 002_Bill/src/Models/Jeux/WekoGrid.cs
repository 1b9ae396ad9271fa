/*
 * Maps a Weko grid: the numbers played, as strings, and whether the grid can still be played.
 */
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoGrid
    {
        #region Properties

        [JsonProperty("NUMEROS_JOUES")]
        public string[] Numbers { get; set; }

        [JsonProperty("EST_JOUABLE")]
        public bool CanPlay { get; set; }

        #endregion
    }
}
