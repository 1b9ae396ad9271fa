using Newtonsoft.Json;

namespace Bill.Business.Models.Preferences
{
    /// <summary>
    /// Modèle de préférence clé/valeur
    /// </summary>
    public class PreferenceKeyValue
    {
        /// <summary>
        /// Instancie une nouvelle préférence clé/valeur
        /// </summary>
        /// <param name="key">Clé</param>
        /// <param name="value">Valeur</param>
        public PreferenceKeyValue(string key, string value)
        {
            // Stored without checks, so a null or empty key is kept and written to JSON under
            // "Cle".
            Key = key;
            // A null value is kept too and, by default, written as null under "Valeur".
            Value = value;
        }

        /// <summary>
        /// Clé
        /// </summary>
        [JsonProperty("Cle")]
        public string Key { get; set; }

        /// <summary>
        /// Valeur
        /// </summary>
        [JsonProperty("Valeur")]
        public string Value { get; set; }
    }
}
