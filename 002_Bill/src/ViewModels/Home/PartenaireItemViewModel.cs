/*
 * Builds a read-only partner entry from a partner response, choosing one redirect link.
 */
using Bill.Business.Models.Partenaire;
namespace Bill.ViewModels.Home
{
    public class PartenaireItemViewModel
    {
        // ##PROPERTIES:

        public string Name { get; }
        public string Type { get; }
        public string LogoImgURL { get; }
        public string RedirectURL { get; }
        public string AppURL { get; }

        // ##CONSTRUCTORS:

        public PartenaireItemViewModel(PartenaireResponse partenaire)
        {
            Name = partenaire.Name;
            LogoImgURL = partenaire.LogoImgURL;
            // Prefers the store URL and falls back to the site URL when the store URL is null or
            // empty.
            RedirectURL = (string.IsNullOrEmpty(partenaire.StoreURL) ? partenaire.SiteURL : partenaire.StoreURL);
            AppURL = partenaire.AppURL;
        }
    }
}
