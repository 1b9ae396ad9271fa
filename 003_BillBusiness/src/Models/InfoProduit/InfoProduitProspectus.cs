/*
 * Catalog-flavoured product response that adds description texts, catalog identity and cover,
 * origin and packaging. The validity period arrives as display text in PeriodeValidite, while
 * DateFinValidite and DateFin are two separate dates. These are parsed into CatalogExpirationDate
 * and ExpirationDate.
 */
using System;

using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoProduit
{
    public class InfoProduitProspectus : InfoProduitBase
    {
        [JsonProperty("Description")]
        public string ProductDesc { get; set; }

        [JsonProperty("Mention")]
        public string AddProductDesc { get; set; }

        [JsonProperty("NomProspectus")]
        public string CatalogName { get; set; }

        /// <summary>
        /// The CodeProspectus key is mapped to a property with a different name, so renaming either
        /// side breaks the mapping.
        /// </summary>
        [JsonProperty("CodeProspectus")]
        public string UniversalId { get; set; }

        [JsonProperty("PeriodeValidite")]
        public string ProductValidity { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so a missing key leaves the default DateTime value.
        /// </summary>
        [JsonProperty("DateFinValidite")]
        public DateTime CatalogExpirationDate { get; set; }

        [JsonProperty("DateFin")]
        public DateTime ExpirationDate { get; set; }

        [JsonProperty("UrlImageProspectus")]
        public string CatalogCoverURL { get; set; }

        [JsonProperty("Origine")]
        public string ProductOrigin { get; set; }

        [JsonProperty("Packaging")]
        public string ProductPackaging { get; set; }
    }
}
