/*
 * Opens a social network link in its native app when that app is installed, otherwise in the
 * browser. CanOpenUrl picks a package from the scheme found in urlApp and asks the package manager
 * whether it is installed. ExecuteUrlScheme then starts a view intent on urlApp, or on urlBrowser
 * if the app is missing or its start fails.
 */
using System;
using System.Linq;
using Android.Content;
using Bill.Services.ActionForSocialNetwork;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
public class AndroidUrlScheme : IUrlScheme
    {
        /// <summary>
        /// This field keeps its value between calls, so a urlApp with none of the four schemes
        /// reuses the package chosen by the previous call.
        /// </summary>
        private string _packageName = string.Empty;

        public void ExecuteUrlScheme(string urlApp, string urlBrowser)
        {
            Android.Net.Uri uri = null;

            if (CanOpenUrl(urlApp))
            {
                uri = Android.Net.Uri.Parse(urlApp);
                var intent = new Intent(Intent.ActionView, uri);
                try
                {
                    Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
                }
                catch
                {
                    // If the app intent cannot start, the browser URL is used instead. A failure
                    // there is not caught.
                    uri = Android.Net.Uri.Parse(urlBrowser);
                    intent = new Intent(Intent.ActionView, uri);
                    Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
                }
            }
            else
            {
                uri = Android.Net.Uri.Parse(urlBrowser);
                var intent = new Intent(Intent.ActionView, uri);
                Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
            }
        }

        private bool CanOpenUrl(string urlApp)
        {
            var retour = false;
            if (urlApp.Contains("fb://"))
                _packageName = "com.facebook.katana";
            else if (urlApp.Contains("pinterest://"))
                _packageName = "com.pinterest.android";
            else if (urlApp.Contains("instagram://"))
                _packageName = "com.instagram.android";
            else if (urlApp.Contains("twitter://"))
                _packageName = "com.twitter.android";

            try
            {
                // Only whether the call throws matters here, because a missing package throws
                // NameNotFoundException.
                Xamarin.Essentials.Platform.CurrentActivity.PackageManager.GetPackageInfo(_packageName, Android.Content.PM.PackageInfoFlags.Activities);
                retour = true;
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {
                retour = false;
            }

            return retour;
        }
    }
}
