/*
 * Newtonsoft.Json reads a catalogue category from JSON: its name, id, display colour, image and
 * icon URLs, and the products nested under it.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class CategorieResponse
    {
        [JsonProperty("Categorie")]
        public string CategorieName { get; set; }

        [JsonProperty("Id")]
        public int CategorieId { get; set; }

        [JsonProperty("Couleur")]
        public string CategorieColor { get; set; }

        /// <summary>
        /// Nested products become ProduitResponse items; the list stays null when the Produits key
        /// is absent.
        /// </summary>
        [JsonProperty("Produits")]
        public IList<ProduitResponse> CategorieProducts { get; set; }

        [JsonProperty("UrlImage")]
        public string ImageUrl { get; set; }

        [JsonProperty("UrlIcone")]
        public string IconeUrl { get; set; }
    }
}
