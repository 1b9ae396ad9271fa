/*
 * Shared base for product responses, holding the price, the label, the sticker URL and the images.
 * The JSON image list is split into two computed views by TypeImage: 0 means a product photo and 1
 * means a pastille. A nullable original price gets a formatted string through
 * ToGalmetroPriceString. Both subclasses inherit these members and deserialize into them from the
 * same JSON keys.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;

namespace Bill.Business.Models.InfoProduit
{
    public class InfoProduitBase : GenericResponse
    {
        [JsonProperty("ImageProduits")]
        public List<ProductImage> GeneralPhotos { get; set; }

        [JsonProperty("UrlSticker")]
        public string DiscountImgURL { get; set; }

        [JsonProperty("Designation")]
        public string Libelle { get; set; }

        /// <summary>
        /// Prix final du produit
        /// </summary>
        [JsonProperty("Prix")]
        public decimal Price { get; set; }

        /// <summary>
        /// Prix d'origine du produit (si réduction)
        /// </summary>
        [JsonProperty("PrixBarre")]
        public decimal? OriginPrice { get; set; }

        /// <summary>
        /// Text mapped as-is from the InfoOmnibus key; nothing here parses or formats it.
        /// </summary>
        [JsonProperty("InfoOmnibus")]
        public string InfoOmnibus { get; set; }

        /// <summary>
        /// Empty string when PrixBarre is absent or null; otherwise the decimal is formatted by
        /// ToGalmetroPriceString.
        /// </summary>
        [JsonIgnore]
        public string OriginPriceFormatted =>
            OriginPrice?.ToGalmetroPriceString() ?? string.Empty;
        /// <summary>
        /// Builds a new list on each read from the images whose TypeImage is 0. A null image list
        /// gives an empty list rather than null.
        /// </summary>
        [JsonIgnore]
        public List<ProductImage> ProductPhotos
        {
            get
            {
                if (GeneralPhotos == null)
                    return new List<ProductImage>();

                return GeneralPhotos.Where(x => x.TypeImage == 0).ToList();
            }
        }
        /// <summary>
        /// Keeps at most the first three images with TypeImage 1, in source order. For example,
        /// five such images yield the first three. Images with any other TypeImage value appear in
        /// neither this view nor ProductPhotos.
        /// </summary>
        [JsonIgnore]
        public List<ProductImage> Pastilles
        {
            get
            {
                if (GeneralPhotos == null)
                    return new List<ProductImage>();

                return GeneralPhotos.Where(x=> x.TypeImage == 1).Take(3).ToList();
            }
        }

        /// <summary>
        /// Nullable, so a product without a unit price keeps null rather than zero.
        /// </summary>
        [JsonProperty("PrixUniteMesure")]
        public decimal? PricePerUnit { get; set; }

        [JsonProperty("LibelleUniteMesure")]
        public string LabelPerUnit { get; set; }
    }
}
