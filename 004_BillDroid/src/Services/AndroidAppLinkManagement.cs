/*
 * Opens another app from its package name, or sends the user to its store page when it is not
 * installed. CanOpenUrl checks installation through PackageManager, and OpenURL then either starts
 * the package's launch intent or calls RedirectMarket. RedirectMarket tries a market: URI first
 * and falls back to the given web URL if no activity handles it.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Bill.Services.LinkService;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
    public class AndroidAppLinkManagement
    {
        public class LinkHelper : ILinkHelper
        {
            public void OpenURL(string urlMarket, string urlApp)
            {
                // urlApp is treated as a package name, not as a URL.
                if (CanOpenUrl(urlApp))
                {
                    Intent launchIntent = new Intent(Xamarin.Essentials.Platform.CurrentActivity.PackageManager.GetLaunchIntentForPackage(urlApp));
                    Xamarin.Essentials.Platform.CurrentActivity.StartActivity(launchIntent);
                }
                else
                {
                    RedirectMarket(urlApp, urlMarket);
                }
            }

            public void RedirectMarket(string packageName, string urlMarket)
            {
                try
                {
                    // Puts the package name in a market details URI; if no store app handles it,
                    // ActivityNotFoundException leads to the urlMarket fallback.
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + packageName));
                    intent.AddFlags(ActivityFlags.NewTask);
                    Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
                }
                catch (ActivityNotFoundException ex)
                {
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(urlMarket));
                    intent.AddFlags(ActivityFlags.NewTask);
                    Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
                }
            }

            public bool CanOpenUrl(string urlApp)
            {
                try
                {
                     // GetPackageInfo throws when the package is not installed, which becomes
                     // false here; any other exception also gives false.
                     Xamarin.Essentials.Platform.CurrentActivity.PackageManager.GetPackageInfo(urlApp, PackageInfoFlags.Activities);
                     return true;
                }
                catch(System.Exception ex)
                {
                    return false;
                }
            }
        }
    }
}
