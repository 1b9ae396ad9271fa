/*
 * Holds the fields shared by product detail and prospectus payloads, and splits the one
 * deserialized image list into two views filtered by Type_Image.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitBase
    {
        [JsonProperty("IMAGE_PRODUITS")]
        public List<ProductImage> GeneralPhotos { get; set; }

        [JsonProperty("URL_STICKER")] public string DiscountImgURL { get; set; }

        [JsonProperty("DESIGNATION")]
        public string Libelle { get; set; }

        [JsonProperty("PRIX_NUMERIQUE")]
        public decimal Price { get; set; }

        [JsonProperty("PRIX_BARRE")]
        public string OriginPrice { get; set; }

        /// <summary>
        /// Images with Type_Image 0. Each read builds a new list, so edits to it never reach
        /// GeneralPhotos. A null GeneralPhotos gives an empty list.
        /// </summary>
        [JsonIgnore]
        public List<ProductImage> ProductPhotos
        {
            get
            {
                if (GeneralPhotos == null)
                {
                    return new List<ProductImage>();
                }
                return GeneralPhotos.Where(x => x.Type_Image == 0).ToList();
            }
        }

        /// <summary>
        /// Only the first three images with Type_Image 1, in source order. Images with any other
        /// type value appear in neither view.
        /// </summary>
        [JsonIgnore]
        public List<ProductImage> Pastilles
        {
            get
            {
                if (GeneralPhotos == null)
                {
                    return new List<ProductImage>();
                }
                return GeneralPhotos.Where(x => x.Type_Image == 1).Take(3).ToList();
            }
        }
    }
}
