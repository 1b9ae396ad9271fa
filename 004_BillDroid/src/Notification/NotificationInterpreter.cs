/*
 * Reads a push notification's action type, shop id and alert message from an intent's extras and
 * forwards them to the app's NotificationService.
 */
using System.Text;
using Android.Content;
using Bill.Services;
using Xamarin.Forms;

namespace Bill.Droid.Notification
{
    class NotificationInterpreter
    {
        internal const string ShopIdKey = "shopid";
        internal const string TypeActionKey = "typeaction";
        internal const string AlertMessageKey = "alertmessage";

        internal void Process(Intent intent)
        {
            if (intent.Extras != null)
            {
                var type = intent.Extras.GetString(TypeActionKey);
                var shopId = intent.Extras.GetString(ShopIdKey);
                var message = intent.Extras.GetString(AlertMessageKey);

                // All three extras must be non-empty; if any is missing or empty the notification
                // is dropped without further action.
                if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(shopId) || string.IsNullOrEmpty(message)){
                    return;
                }
                var notificationService = ((App)Application.Current).NotificationService;
                notificationService.ProcessNotification(type, shopId, message, false);
            }
        }
    }
}
