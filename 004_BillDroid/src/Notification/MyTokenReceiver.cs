/*
 * Takes a registration id from an incoming broadcast and passes it, labelled "FCM", to the
 * NotificationService registered with Xamarin.Forms for sending to the server.
 */
using Android.Content;
using Bill.Core;
using Bill.Services;
using Xamarin.Forms;

namespace Bill.Droid.Notification
{
    public class MyTokenReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var providerName = intent.GetStringExtra("provider_name");
            var registrationId = intent.GetStringExtra("registration_id");

            // OnReceive does not await the send, so it returns before the upload finishes.
            DependencyService.Get<NotificationService>().SendTokenToServer(registrationId, "FCM").FireAndForget();
        }
    }
}
