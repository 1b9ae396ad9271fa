/*
 * JSON shape of one market offer category: name, id, color, image and icon URLs, and the products
 * listed under it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Business.Models.Marche
{
    public class OffreResponse
    {
        public OffreResponse() { }

        [JsonProperty("Categorie")]
        public string CategoryName { get; set; }

        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Stays null when Produits is absent from the JSON.
        /// </summary>
        [JsonProperty("Produits")]
        public IList<ProduitResponse> ProductList { get; set; }

        [JsonProperty("Couleur")]
        public string CategoryColor { get; set; }

        [JsonProperty("UrlImage")]
        public string ImageUrl { get; set; }

        [JsonProperty("UrlIcone")]
        public string IconeUrl { get; set; }
    }
}
