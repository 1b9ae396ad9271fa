/*
 * JSON shape of one store search hit: store number, store name and nested contact coordinates.
 */
using Bill.Models.Referentials;
using Newtonsoft.Json;

namespace Bill.Models.Magasin
{
    public class MagasinSearchResponse
    {
        [JsonProperty("NoMagasin")]
        public string Id { get; set; }

        [JsonProperty("NomMagasin")]
        public string Name { get; set; }

        [JsonProperty("Coordonnees")]
        public CoordonneesMagasinResponse Coordonnees { get; set; }
    }
}
