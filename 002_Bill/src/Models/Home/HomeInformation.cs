/*
 * Models the home information payload and the small display types it uses. Classes marked OptIn
 * serialize only members carrying JsonProperty, so computed helpers such as
 * HasUniqueSelectionMarche and GotImage stay out of JSON. Several banner types expose HasInfos,
 * which checks their URLs and, for two of them, a string read from CacheService on every access.
 */
using Bill.Models.Jeux;
using Bill.Business.Models.Marche;
using Bill.Models.Referentials;
using Bill.Business.Resources;
using System;
using Bill.Services;
using Xamarin.Forms;
using Newtonsoft.Json;
using Bill.Business.Models.Marche;

namespace Bill.Models.Home
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeInformation
    {
        [JsonProperty(PropertyName = "PRODUIT_MARCHE")]
        public Produit ProductFromMarket { get; set; }

        [JsonProperty(PropertyName = "NOMBRE_PRODUIT_MARCHE")]
        public int NbProductInMarket { get; set; }

        [JsonProperty(PropertyName = "ACTUALITE_LOCALE")]
        public News[] News { get; set; }

        [JsonProperty(PropertyName = "JEUX")]
        public JeuAccess[] GameAccessList { get; set; }

        [JsonProperty(PropertyName = "SELECTION_DISPONIBLE")]
        public bool HasMaSelection { get; set; }

        /// <summary>
        /// True only for exactly one market product; 0 or several give false.
        /// </summary>
        public bool HasUniqueSelectionMarche => NbProductInMarket == 1;

        [JsonProperty(PropertyName = "REFERENTIELS")]
        public ReferentialsData Referentials { get; set; }

        [JsonProperty(PropertyName = "STATUT_PCE_MAIL")]
        public PCEStatusInformations PCEStatus { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Promo
    {
        [JsonProperty(PropertyName = "EAN")]
        public string EAN { get; set; }

        [JsonProperty(PropertyName = "DESIGNATION")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "PRIX")]
        public string Price { get; set; }

        [JsonProperty(PropertyName = "LST_STICKERS")]
        public string[] Stickers { get; set; }

        [JsonProperty(PropertyName = "URL_PHOTO")]
        public string UrlPhoto { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class News
    {
        [JsonProperty(PropertyName = "ID")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "TITRE")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "URL_IMAGE")]
        public string UrlImage { get; set; }

        /// <summary>
        /// Rejects whitespace-only URLs, while HasUrlNavigation below uses IsNullOrEmpty and
        /// accepts them.
        /// </summary>
        public bool GotImage => !string.IsNullOrWhiteSpace(UrlImage);

        /// <summary>
        /// Has no JsonProperty under OptIn, so JSON never sets it; it keeps 0 unless assigned in
        /// code.
        /// </summary>
        public int Picture_type { get; set; }

        [JsonProperty(PropertyName = "TEXTE")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "URL_NAVIGATION")]
        public string UrlNavigation { get; set; }

        public bool HasUrlNavigation => !string.IsNullOrEmpty(UrlNavigation);
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Banner
    {
        [JsonProperty(PropertyName = "URL_ACTION")]
        public string Url { get; set; }

        [JsonProperty(PropertyName = "URL_IMAGE")]
        public string UrlImage { get; set; }

        [JsonProperty(PropertyName = "LIBELLE")]
        public string Libelle { get; set; }

        [JsonProperty(PropertyName = "LANCEMENT_URL_INTERNE")]
        public bool NotOpenInWebview { get; set; }

        /// <summary>
        /// Non-nullable, so a missing DATE_FIN leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "DATE_FIN")]
        public DateTime EndDate { get; set; }
    }

    public class PCEStatusInformations
    {
        /// <summary>
        /// Numbering starts at 1, so a status of 0 matches no named member.
        /// </summary>
        public enum PCEStatus
        {
            Step1 = 1,
            Step2,
            Blocked,
            Validated
        }

        [JsonProperty(PropertyName = "NB_JOURS")]
        public int DaysCount { get; set; }

        [JsonProperty(PropertyName = "ETAT")]
        public PCEStatus Status { get; set; }

        [JsonIgnore]
        public string IncitationText
        {
            get
            {
                // Only Step1 gets the incitation text; every other status, Validated included,
                // gets the day-count text, where 1 day has its own string and otherwise DaysCount,
                // e.g. 3, is formatted in.
                if (Status == PCEStatus.Step1)
                {
                    return TextResources.PCE_Accueil_TexteIncitation;
                }
                else
                {
                    return DaysCount == 1 ? TextResources.PCE_Accueil_TexteUltimatumUnJour
                                        : string.Format(TextResources.PCE_Accueil_TexteUltimatum, DaysCount);
                }
            }
        }

        /// <summary>
        /// Step2 and Blocked count as ultimatum states; Step1 and Validated do not.
        /// </summary>
        public bool HasUltimatum => Status == PCEStatus.Step2 ||
                                    Status == PCEStatus.Blocked;
    }

    public class BannerLuckyCart
    {
        [JsonProperty("IMAGE_URL")]
        public string UrlImage { get; set; }

        [JsonProperty("REDIRECT_URL")]
        public string UrlRedirect { get; set; }

        [JsonIgnore]
        public bool HasInfos
        {
            get
            {
                // Reads the cache on every get; the value must equal $"{true}", which is "True"
                // with that casing, so "true" or a missing entry yields false.
                string cacheOneTrust = CacheService.Current.GetStringValueIfExist("OneTrustCache4");
                return !string.IsNullOrEmpty(UrlImage) && !string.IsNullOrEmpty(UrlRedirect)
                    && cacheOneTrust != null && cacheOneTrust == $"{true}";
            }
        }
    }

    public class BannerParcoursGagnant
    {
        [JsonProperty("REDIRECT_URL")]
        public string UrlRedirect { get; set; }

        [JsonProperty("IMAGE_URL")]
        public string ImageUrl { get; set; }

        [JsonIgnore]
        public bool HasInfos
        {
            get
            {
                string cacheOneTrust = CacheService.Current.GetStringValueIfExist("OneTrustCache4");
                // Unlike BannerLuckyCart, the image URL is not required here; the redirect URL and
                // the same cached "True" value suffice.
                return !string.IsNullOrEmpty(UrlRedirect) && cacheOneTrust != null && cacheOneTrust == $"{true}";
            }
        }
    }

    public class BannerVignettage
    {
        [JsonProperty("REDIRECT_URL")]
        public string UrlRedirect { get; set; }

        [JsonIgnore]
        public bool HasInfos => !string.IsNullOrEmpty(UrlRedirect);
    }
}
