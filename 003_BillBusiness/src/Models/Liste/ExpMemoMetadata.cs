/*
 * Describes where a memo entry came from, and is stored inside ExpMemo as a JSON string. Origin,
 * ProductId, Ean, ExpirationDate and MagasinName are set only through the constructors, while the
 * redirection URL and recipe name can also be assigned afterwards. Null optional fields are
 * omitted on serialization, but Origin is always written, even when it is null.
 */
using System;

using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class ExpMemoMetadata
    {
        /// <summary>
        /// DefaultValueHandling.Ignore drops the key when the value equals its default, which for a
        /// string is null, so an empty string is still written.
        /// </summary>
        [JsonProperty("ProductId", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ProductId { get; private set; }

        [JsonProperty("Ean", NullValueHandling = NullValueHandling.Ignore)]
        public string Ean { get; private set; }

        [JsonProperty("ExpirationDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ExpirationDate { get; private set; }

        [JsonProperty("Origin")]
        public string Origin { get; private set; }

        [JsonProperty("MagasinName", NullValueHandling = NullValueHandling.Ignore)]
        public string MagasinName { get; private set; }

        [JsonProperty("Url", NullValueHandling = NullValueHandling.Ignore)]
        public string UrlRedirection { get; set; }

        [JsonProperty("RecetteName", NullValueHandling = NullValueHandling.Ignore)]
        public string RecetteName { get; set; }

        /// <summary>
        /// Leaves every property null. Json.NET can build through it and still fill the private
        /// setters because each property carries JsonProperty.
        /// </summary>
        public ExpMemoMetadata()
        {
        }

        public ExpMemoMetadata(string origin)
        {
            Origin = origin;
        }

        /// <summary>
        /// Same as the five-argument constructor, with Ean left null.
        /// </summary>
        public ExpMemoMetadata(string origin, string productId, DateTime? expirationDate, string magasinName)
        {
            Origin = origin;
            ProductId = productId;
            ExpirationDate = expirationDate;
            MagasinName = magasinName;
        }

        public ExpMemoMetadata(string origin, string productId, string ean, DateTime? expirationDate, string magasinName)
        {
            Origin = origin;
            ProductId = productId;
            Ean = ean;
            ExpirationDate = expirationDate;
            MagasinName = magasinName;
        }
    }
}
