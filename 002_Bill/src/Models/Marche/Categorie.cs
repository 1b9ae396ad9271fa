/*
 * JSON model of a market category: name, numeric id, colour string and its products.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Marche
{
    public class Categorie
    {
        public Categorie() { }

        [JsonProperty("CATEGORIE")]
        public string CategorieName { get; set; }

        [JsonProperty("ID")]
        public int CategorieId { get; set; }

        [JsonProperty("COULEUR")]
        public string CategorieColor { get; set; }

        /// <summary>
        /// Json.NET fills the IList with a list; null when PRODUITS is absent.
        /// </summary>
        [JsonProperty("PRODUITS")]
        public IList<Produit> CategorieProducts { get; set; }
    }
}
