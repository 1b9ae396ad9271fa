/*
 * Request body that sends a page as an integer code, fixed at construction from the nested enum.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Banners
{
    public class BannerPayload
    {
        /// <summary>
        /// The members carry no explicit values, so Accueil is 0, Avantage 1 and Catalogue 2;
        /// reordering them changes the code that is sent.
        /// </summary>
        public enum BannerPage
        {
            Accueil,
            Avantage,
            Catalogue
        }

        public BannerPayload(BannerPage bannerPage)
        {
            PageCode = (int)bannerPage;
        }

        [JsonProperty("PageBanniere")]
        public int PageCode { get; set; }
    }
}
