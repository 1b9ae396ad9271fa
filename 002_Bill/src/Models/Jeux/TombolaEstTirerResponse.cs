/*
 * Wraps the single EST_TIRE flag of a tombola response.
 */
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class TombolaEstTirerResponse
    {
        #region Properties

        [JsonProperty("EST_TIRE")]
        public bool EstTire { get; set; }

        #endregion
    }
}
