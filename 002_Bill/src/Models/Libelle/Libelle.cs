/*
 * Maps one key and value text entry read from CLE and VALEUR.
 */
using Newtonsoft.Json;

namespace Bill.Models.Libelle
{
    public class Libelle
    {
        public Libelle()
        {
        }

        [JsonProperty("CLE")]
        public string Key { get; set; }

        [JsonProperty("VALEUR")]
        public string Value { get; set; }
    }
}
