/*
 * Display wrapper for one partner site. Label and URLs come from the response, while the open
 * command and the separator flag come from the caller.
 */
using Bill.Core;
using Bill.Core.Commands;
using Bill.Business.Models.Referentials;

namespace Bill.Models.Magasin
{
    public class SitePartenaireItemViewModel
    {
        public string Label { get; }
        public string UrlLogo { get; }
        public string UrlSite { get; }
        /// <summary>
        /// The command's type parameter is this class, so one command can be shared across items
        /// and receive the tapped item.
        /// </summary>
        public CommandAsync<SitePartenaireItemViewModel> OpenSiteCommand { get; }
        public bool HasSeparator { get; }

        public SitePartenaireItemViewModel(SitePartenaireResponse sitePartenaireResponse, CommandAsync<SitePartenaireItemViewModel> openSiteCommand, bool hasSeparator)
        {
            Label = sitePartenaireResponse.Label;
            UrlLogo = sitePartenaireResponse.UrlLogo;
            UrlSite = sitePartenaireResponse.UrlSite;
            OpenSiteCommand = openSiteCommand;
            HasSeparator = hasSeparator;
        }
    }
}
