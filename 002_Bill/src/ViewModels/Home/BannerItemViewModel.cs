/*
 * Wraps a BannerResponse as a read-only view model. The link, image, Libelle, webview flag and
 * optional end date are copied once in the constructor, so later changes to the response are not
 * seen.
 */
using Bill.Business.Models.Banners;
using System;

namespace Bill.ViewModels.Home
{
    public class BannerItemViewModel
    {
        public string Url { get; }
        public string UrlImage { get; }
        public string Libelle { get; }
        public bool OpenInWebview { get; }
        public DateTime? EndDate { get; }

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
