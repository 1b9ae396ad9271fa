/*
 * Maps one tombola bulletin: its Guid id, its number, a played flag and a challenge id.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class TombolaBulletin
    {
        #region Properties

        [JsonProperty("ID")]
        public Guid Id { get; set; }

        [JsonProperty("EST_JOUE")]
        public bool IsPlayed { get; set; }

        [JsonProperty("NUMERO")]
        public int Number { get; set; }

        [JsonProperty("ID_DEFI")]
        public int ChallengeId { get; set; }

        /// <summary>
        /// Number 42 gives "N°42".
        /// </summary>
        [JsonIgnore]
        public string NumberDisplay => $"N°{Number}";

        #endregion
    }
}
