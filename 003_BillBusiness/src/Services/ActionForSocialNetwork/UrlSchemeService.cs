/*
 * Builds two links for a social-network account id, an app deep link and a web link, and passes
 * both to the platform's IUrlScheme implementation obtained through DependencyService. The choice
 * between the two links is left to that implementation.
 */
using Xamarin.Forms;
using Bill.Business.Core;

namespace Bill.Business.Services.ActionForSocialNetwork
{
    public static class UrlSchemeService
    {
        public static void OpenSocialNetworkUrl(string id, SocialNetworkType socialNetwork)
        {
            IUrlScheme urlScheme = DependencyService.Get<IUrlScheme>();
            // Both links start empty, so a socialNetwork value with no case below reaches the call
            // with two empty strings.
            string appUrl = string.Empty;
            string webUrl = string.Empty;

            switch (socialNetwork)
            {
                case SocialNetworkType.FACEBOOK:
					// Facebook's app link depends on the platform: Android uses the page path and
					// other platforms use the profile path. The web link is the same on both.
					if (Device.RuntimePlatform == Device.Android)
					{
						appUrl = "fb://page/" + id;
					}
					else
					{
						appUrl = "fb://profile/" + id;
					}

                    webUrl = "http://facebook.com/profile.php?id=" + id;
                    break;
                case SocialNetworkType.PINTEREST:
                    appUrl = "pinterest://user/" + id;
                    webUrl = "https://www.pinterest.com/" + id;
                    break;
                case SocialNetworkType.INSTAGRAM:
                    appUrl = "instagram://user?username=" + id;
                    webUrl = "http://www.instagram.com/" + id;
                    break;
                case SocialNetworkType.TWITTER:
                    appUrl = "twitter://user?screen_name=" + id;
                    webUrl = "https://twitter.com/" + id;
                    break;
                case SocialNetworkType.TIKTOK:
					appUrl = "tiktok://" + id;
					webUrl = "https://www.tiktok.com/" + id;
					break;
            }

            urlScheme.ExecuteUrlScheme(appUrl, webUrl);
        }
    }
}
