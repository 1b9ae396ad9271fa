using System;
using Android.App; //Context, Activity
using Android.Content; //Intent
using Android.Content.PM;
using Android.Net;
using Bill.Services.Abstract;
using Xamarin.Essentials;
using Uri = Android.Net.Uri;

namespace Bill.Droid.Services
{
public class AppLinkServiceImplementation : IAppLinkService
    {
        public void OpenStoreUrl(string urlMarket, string urlApp)
        {
            if (CanOpenStoreUrl(urlApp))
            {
                var appstoreLinkIntent = new Intent(Xamarin.Essentials.Platform.CurrentActivity.PackageManager.GetLaunchIntentForPackage(urlApp));
                Xamarin.Essentials.Platform.CurrentActivity.StartActivity(appstoreLinkIntent);
                return;
            }
            RedirectMarket(urlApp, urlMarket);

        }

        public void RedirectMarket(string packageName, string urlMarket)
        {
            Intent intent = null;
            try
            {
                if (System.Uri.TryCreate(urlMarket, UriKind.Absolute, out System.Uri link) && (link.Scheme == System.Uri.UriSchemeHttp || link.Scheme == System.Uri.UriSchemeHttps))
                {
                    // OpenAsync is not awaited, so the method returns before the browser opens and
                    // errors from it are not seen here.
                    Browser.OpenAsync(urlMarket);
                    return;
                }

                // Starting the market intent throws ActivityNotFoundException when no market app
                // is installed; the catch below then falls back to the store URL.
                intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName));
                intent.AddFlags(ActivityFlags.NewTask);
                Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
                return;
            }
            catch (ActivityNotFoundException)
            {
                intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(urlMarket));
            }

            intent.AddFlags(ActivityFlags.NewTask);
            Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
        }

        /// <summary>
        /// A null name returns false without asking the package manager. Any exception from the
        /// lookup also counts as not installed.
        /// </summary>
        public bool CanOpenStoreUrl(string urlApp)
        {
            if (urlApp == null)
                return false;

            try
            {
                Xamarin.Essentials.Platform.CurrentActivity.PackageManager.GetPackageInfo(urlApp, PackageInfoFlags.Activities);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
