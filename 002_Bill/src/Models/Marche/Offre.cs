/*
 * JSON model of one offer group, with the same CATEGORIE, ID and PRODUITS keys as Categorie but
 * image and icon URLs in place of a colour.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Marche
{
    public class Offre
    {
        public Offre() { }

        [JsonProperty("CATEGORIE")]
        public string CategorieName { get; set; }

        [JsonProperty("ID")]
        public int CategorieId { get; set; }

        [JsonProperty("PRODUITS")]
        public IList<Produit> CategorieProducts { get; set; }

        [JsonProperty("URL_IMAGE")]
        public string UrlPicture { get; set; }

        [JsonProperty("URL_ICONE")]
        public string UrlIcone { get; set; }
    }
}
