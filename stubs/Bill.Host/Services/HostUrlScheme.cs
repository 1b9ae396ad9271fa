// Stands in for 004_BillDroid AndroidUrlScheme: opens a social network's app link when its app is
// installed (see HostAppLinkService), else the browser link.
using System.Linq;
using Bill.Business.Services.ActionForSocialNetwork;

namespace Bill.Host.Services
{
    public class HostUrlScheme : IUrlScheme
    {
        public void ExecuteUrlScheme(string urlApp, string urlBrowser)
        {
            string package = urlApp.Contains("fb://") ? "com.facebook.katana"
                : urlApp.Contains("pinterest://") ? "com.pinterest.android"
                : urlApp.Contains("instagram://") ? "com.instagram.android"
                : urlApp.Contains("twitter://") ? "com.twitter.android" : null;
            DeviceLog.Show(HostAppLinkService.InstalledApps.Contains(package) ? "open in app: " + urlApp : "open in browser: " + urlBrowser);
        }
    }
}
