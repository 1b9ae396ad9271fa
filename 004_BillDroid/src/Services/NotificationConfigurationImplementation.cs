/*
 * Reports whether notifications can reach the user and opens the app's system settings page.
 * IsNotificationEnabled returns true only when Play Services are available and notifications are
 * enabled for the app. GoToOSSettings opens the app details screen, identified by a package: URI.
 */
using Bill.Services.Abstract;
using Xamarin.Forms;
using Android.App;
using Android.Content;
using Xamarin.Essentials;

namespace Bill.Droid.Services 
{
public class NotificationConfigurationImplementation : INotificationConfiguration
    {
        private const string appNotificationPackageName = "android.settings.APP_NOTIFICATION_SETTINGS";


        public void GoToOSSettings()
        {
            Activity currentActivity = Xamarin.Essentials.Platform.CurrentActivity;
            Intent intent = new Intent();

            intent.SetAction(Android.Provider.Settings.ActionApplicationDetailsSettings);
            intent.AddCategory("android.intent.category.DEFAULT");
            // The package: URI built from the activity's own package name selects this app's
            // details page.
            intent.SetData(Android.Net.Uri.Parse("package:" + currentActivity.PackageName));
            currentActivity.StartActivity(intent);
        }

        public bool IsNotificationEnabled()
        {
            Activity currentActivity = Xamarin.Essentials.Platform.CurrentActivity;
            return EnvironmentHelper.IsPlayServicesAvailable(currentActivity) && AndroidX.Core.App.NotificationManagerCompat.From(currentActivity).AreNotificationsEnabled();
        }
    }
}
