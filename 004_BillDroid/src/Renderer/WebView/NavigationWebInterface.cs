/*
 * Bridge object exposing one method to JavaScript in a web view, which passes the given URL to the
 * app's LinkService to open outside the app.
 */
using Android.Webkit;
using Bill.Business.Services;
using Java.Interop;
using Java.Lang;
using System;
using Xamarin.Forms;

namespace Bill.Droid.Renderer.WebView
{
    public class NavigationWebInterface : Java.Lang.Object
    {
        [Export]
        [JavascriptInterface]
        public void afficherSiteExterne(string url)
        {
			 DependencyService.Resolve<LinkService>().OpenWebExternalUrlWithConfirmation(url);
        }
    }
}
