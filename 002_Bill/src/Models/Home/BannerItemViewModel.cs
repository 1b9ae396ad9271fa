/*
 * Read-only display copy of a BannerResponse.
 */
using System;

namespace Bill.Models.Home
{
    public class BannerItemViewModel
    {
        public string Url { get; }
        public string UrlImage { get; }
        public string Libelle { get; }
        public bool OpenInWebview { get; }
        public DateTime? EndDate { get; }

        /// <summary>
        /// The five values are copied once, so later changes to the response are not reflected. A
        /// null argument throws on the first read.
        /// </summary>
        public BannerItemViewModel(BannerResponse bannerResponse)
        {
            Url = bannerResponse.Url;
            UrlImage = bannerResponse.UrlImage;
            Libelle = bannerResponse.Libelle;
            OpenInWebview = bannerResponse.OpenInWebview;
            EndDate = bannerResponse.EndDate;
        }
    }
}
