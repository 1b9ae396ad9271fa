/*
 * Request body for playing bulletins. It sends the bulletins to play as strings and the tombola's
 * GUID under GUID_TBL, the same key TombolaGame.Guid reads.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class TombolaPlayPayload : GenericPayload
    {
        #region Properties

        [JsonProperty(PropertyName = "BULLETINS_A_JOUER")]
        public List<string> BulletinsToPlay { get; set; }

        [JsonProperty(PropertyName = "GUID_TBL")]
        public string GuidPlayedTombola { get; set; }

        #endregion
    }
}
