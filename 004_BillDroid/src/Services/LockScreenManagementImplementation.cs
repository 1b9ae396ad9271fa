/*
 * Keeps the screen on while value is true by setting the current activity's KeepScreenOn window
 * flag, and clears the flag otherwise.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Bill.Services.Abstract;
using static Android.Views.WindowManagerFlags;

namespace Bill.Droid.Services
{
    public class LockScreenManagementImplementation : ILockScreenManagement
    {
        public void PreventLockScreen(bool value)
        {
            if (value)
            {
                Xamarin.Essentials.Platform.CurrentActivity.Window.AddFlags(KeepScreenOn);
            }
            else
            {
                Xamarin.Essentials.Platform.CurrentActivity.Window.ClearFlags(KeepScreenOn);
            }
        }
    }
}
