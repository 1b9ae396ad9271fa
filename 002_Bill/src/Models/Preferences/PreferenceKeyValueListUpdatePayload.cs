/*
 * Sends key/value settings back under the Parametres key.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Preferences
{
    public class PreferenceKeyValueListUpdatePayload
    {
        /// <summary>
        /// Starts with an empty list, so callers can add items without a null check.
        /// </summary>
        public PreferenceKeyValueListUpdatePayload() => Settings = new List<PreferenceKeyValue>();

        [JsonProperty("Parametres")]
        public List<PreferenceKeyValue> Settings { get; set; }
    }
}
