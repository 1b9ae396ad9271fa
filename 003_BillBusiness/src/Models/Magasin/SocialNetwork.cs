/*
 * Wraps a social network entry built from a SocialNetworkResponse and derives from its type string
 * the values a view needs: an enum value, an icon name and a visit label built from a text
 * resource. TypeEnum parses the stored string again on every access, and both Image and
 * Description switch on that result. Any type outside the five handled networks yields null from
 * both.
 */
using System;

namespace Bill.Business.Models.Magasin
{
    using Bill.Business.Resources;
    using Referentials;
    using Core;

    public class SocialNetwork
    {
        #region Properties
        /// <summary>
        /// Holds the raw type text copied from the response. It is a private auto-property rather
        /// than a field, and it is not exposed directly.
        /// </summary>
        private string _type { get; set; }

        public string Id { get; set; }
        public SocialNetworkType TypeEnum
        {
            get
            {
                // Enum.TryParse is case-sensitive here, so "FACEBOOK" gives FACEBOOK, while
                // "facebook" or a null type falls back to UNKNOWN.
                return Enum.TryParse(_type, out SocialNetworkType result) ? result : SocialNetworkType.UNKNOWN;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies the type and id from the response. A null response throws as soon as its members
        /// are read.
        /// </summary>
        public SocialNetwork(SocialNetworkResponse socialNetworkResponse)
        {
            _type = socialNetworkResponse.Type;
            Id = socialNetworkResponse.Id;
        }
        #endregion

        #region Getters

        public string Image
        {
            get
            {
                // Returns the icon resource name for each handled network.
                switch (TypeEnum)
                {
                    case SocialNetworkType.FACEBOOK:
                        return "icn_facebook";
                    case SocialNetworkType.INSTAGRAM:
                        return "icn_instagram";
                    case SocialNetworkType.PINTEREST:
                        return "icn_pinterest";
                    case SocialNetworkType.TWITTER:
                        return "icn_twitter";
                    case SocialNetworkType.TIKTOK:
                        return "icn_tiktok";
                    default:
                        return null;
                }
            }
        }

        public string Description
        {
            get
            {
                // The resource text serves as the format string, and the network's display name is
                // passed as its first argument.
                var label = TextResources.Magasin_ReseauxSociaux_Visiter;

                switch (TypeEnum)
                {
                    case SocialNetworkType.FACEBOOK:
                        return string.Format(label, "Facebook");
                    case SocialNetworkType.INSTAGRAM:
                        return string.Format(label, "Instagram");
                    case SocialNetworkType.PINTEREST:
                        return string.Format(label, "Pinterest");
                    case SocialNetworkType.TWITTER:
                        return string.Format(label, "X (Twitter)");
                    case SocialNetworkType.TIKTOK:
                        return string.Format(label, "TikTok");
                    default:
                        return null;
                }
            }
        }
        #endregion
    }
}
