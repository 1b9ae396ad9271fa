/*
 * Receives results and errors from the Com.Ad4screen.Sdk callback; errors are only logged, and a
 * non-null result is passed as a string token, with the label GCM, to NotificationService.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Bill.Services;
using Com.Ad4screen.Sdk;
using Com.Ad4screen.Sdk.A4S;
using Java.Lang;
using Xamarin.Forms;
using Log = Com.Ad4screen.Sdk.Log;

namespace Bill.Droid.Notification.Accengage
{
    public class AccengageCallback : Java.Lang.Object, ICallback
    {
        public void OnError(int p0, string p1)
        {
            Log.Debug($"Accengage Exception {p0}: {p1}");
        }

        public void OnResult(Java.Lang.Object resultObject)
        {
            if (resultObject == null) return;
            // The upload runs on a separate task that is not awaited, so OnResult returns without
            // waiting for SendTokenToServer to finish.
            Task.Factory.StartNew(async () => await DependencyService.Get<NotificationService>().SendTokenToServer(resultObject.ToString(), "GCM"));
        }
    }
}
