/*
 * Describes a product as shown in a prospectus, adding text, catalog and validity fields to the
 * shared base. Also defines ProductImage, the element type of the base image list.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitProspectus : InfoProduitBase
    {
        [JsonProperty("DESCRIPTION")]
        public string ProductDesc { get; set; }

        [JsonProperty("MENTION")]
        public string AddProductDesc { get; set; }

        [JsonProperty("NOM_PROSPECTUS")]
        public string CatalogName { get; set; }

        /// <summary>
        /// Read from the CODE_PROSPECTUS key; it is a plain string with no parsing or check here.
        /// </summary>
        [JsonProperty("CODE_PROSPECTUS")]
        public string UniversalId { get; set; }

        [JsonProperty("TEXTE_DATE_PROSPECTUS")]
        public string ProductValidity { get; set; }

        [JsonProperty("DATE_FIN_VALIDITE")]
        public DateTime CatalogExpirationDate { get; set; }

        [JsonProperty("DATE_FIN")]
        public DateTime ExpirationDate { get; set; }

        [JsonProperty("URL_IMAGE_PROSPECTUS")]
        public string CatalogCoverURL { get; set; }

        [JsonProperty("ORIGINE")]
        public string ProductOrigin { get; set; }

        [JsonProperty("PACKAGING")]
        public string ProductPackaging { get; set; }
    }

    public class ProductImage
    {
        [JsonProperty("URL_PRODUIT")]
        public string Url { get; set; }

        /// <summary>
        /// 0 puts an image in ProductPhotos and 1 in Pastilles. Any other value is kept, but the
        /// image appears in neither view.
        /// </summary>
        [JsonProperty("TYPE_IMAGE")]
        public int Type_Image { get; set; }
    }
}
