/*
 * Wraps the tombola list returned under the JEUX key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class TombolaListResponse
    {
        #region Properties

        [JsonProperty("JEUX")]
        public List<TombolaGame> Jeux { get; set; }

        #endregion
    }
}
