/*
 * Pairs a store's name with its id, read from the upper-case keys NOM_MAGASIN and NO_EMETTEUR.
 */
using Newtonsoft.Json;

namespace Bill.Models.Avantages
{
    public class MagasinWithAvantages
    {
        [JsonProperty("NOM_MAGASIN")]
        public string Name { get; set; }

        [JsonProperty("NO_EMETTEUR")]
        public string Id { get; set; }
    }
}
