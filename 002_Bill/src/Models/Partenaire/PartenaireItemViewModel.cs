/*
 * Turns one partner response into display values, merging the store and site links into a single
 * redirect link.
 */
namespace Bill.Business.Models.Partenaire
{
    public class PartenaireItemViewModel
    {
        public string Name { get; }

        public string Type { get; }

        public string LogoImgURL { get; }

        public string RedirectURL { get; }

        public string AppURL { get; }

        public PartenaireItemViewModel(PartenaireResponse partenaire)
        {
            Name = partenaire.Name;
            LogoImgURL = partenaire.LogoImgURL;
            // The store link wins, and the site link is the fallback when StoreURL is null or
            // empty; for example, StoreURL "" yields SiteURL.
            RedirectURL = string.IsNullOrEmpty(partenaire.StoreURL) ? partenaire.SiteURL : partenaire.StoreURL;
            AppURL = partenaire.AppURL;
        }
    }
}
