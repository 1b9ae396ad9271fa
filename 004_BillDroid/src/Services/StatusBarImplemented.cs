/*
 * Sets the status bar colour of the current activity on API 21 or later; older versions and a
 * missing activity or window leave it unchanged.
 */
using Android.OS;
using Android.Views;
using Bill.Services.Abstract;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Services
{
    public class StatusBarImplemented : IStatusBarService
    {
        public void SetColor(Color color)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                var activity = Platform.CurrentActivity;
                if (activity?.Window == null)
                {
                    return;
                }

                Window window = activity.Window;
                // SetStatusBarColor only takes effect while the window draws its own system bar
                // backgrounds.
                window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                window.SetStatusBarColor(color.ToAndroid());
            }
        }
    }
}
