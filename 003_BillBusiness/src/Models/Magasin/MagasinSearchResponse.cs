/*
 * One store found by a search, with its point-of-sale id, name and coordinates.
 */
using System;

using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin
{
    using Referentials;

    public class MagasinSearchResponse
    {
        [JsonProperty("IdPdv")]
        public string Id { get; set; }

        [JsonProperty("NomMagasin")]
        public string Name { get; set; }

        [JsonProperty("Coordonnees")]
        public CoordonneesMagasinResponse Coordonnees { get; set; }

        /// <summary>
        /// This property has no setter and is not read from JSON, so every result reports the fixed
        /// type Hyper.
        /// </summary>
        public string Type => "Hyper";
    }
}
